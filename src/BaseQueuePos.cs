/*
 * One spot in a customer queue that holds at most one person. AddPerson sends the person walking
 * to posTrans, and CheckArrive, called repeatedly, marks arrival. RefreshPos either snaps an
 * arrived person onto the spot or sends a walking one there again, and MoveOutQueue hands the
 * person out and frees the spot. The open flag is only stored and read back here.
 */
using UnityEngine;
using UnityEngine.AI;
public class BaseQueuePos
{
    public Transform posTrans;
    protected BasePersonCom person;
    protected bool hasArrived;
    protected bool isOpen;
    public BaseQueuePos(Transform trans)
    {
        this.posTrans = trans;
    }

    public void AddPerson(BasePersonCom p)
    {
        // An occupied spot ignores new persons.
        if (person == null)
        {
            person = p;
            hasArrived = false;
            person.MoveTo(posTrans.position);
        }
    }
    /// <summary>
    /// 刷新队列位置坐标
    /// </summary>
    public virtual void RefreshPos()
    {
        if (person != null)
        {
            if (hasArrived)
            {
                // The agent is switched off while the transform is set directly, then switched
                // back on.
                person.GetAgent().enabled = false;
                person.transform.position = posTrans.position;
                person.transform.rotation = posTrans.rotation;
                person.GetAgent().enabled = true;
            }
            else
            {
                person.MoveTo(posTrans.position);
            }
        }
    }
    /// <summary>
    /// 检查是否到达位置
    /// </summary>
    public void CheckArrive()
    {
        // Arrival means within 1 unit on the XZ plane; for example, 0.8 units away counts.
        if (person != null && !hasArrived && person.transform.position.DistanceXZ(posTrans.position) < 1)
        {
            hasArrived = true;
        }
    }
    /// <summary>
    /// 判断是否已经到达位置 
    /// </summary>
    public bool HasArrive()
    {
        return hasArrived;
    }
    /// <summary>
    /// 移出
    /// </summary>
    public virtual BasePersonCom MoveOutQueue()
    {
        if (person != null)
        {
            BasePersonCom p = person;
            person = null;
            return p;
        }
        // Callers must check IsEmpty first, because an empty spot throws.
        throw new System.Exception("No person in position");
    }
    /// <summary>
    /// 是否为空
    /// </summary>
    public bool IsEmpty()
    {
        return person == null;
    }
    /// <summary>
    /// 设置别打开开关
    /// </summary>
    /// <param name="f"></param>
    public virtual void SetOpen(bool f)
    {
        isOpen = f;
    }
    /// <summary>
    /// 是否是打开状态
    /// </summary>
    public virtual bool IsOpen()
    {
        return isOpen;
    }
}
