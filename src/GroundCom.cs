/*
 * Forwards each click position on the ground to listeners as the OnClickGround event.
 */
using UnityEngine;


/// <summary>
/// 地板响应点击事件
/// </summary>
public class GroundCom : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
    }

    void OnClick(Vector3 pos)
    {
        EvtDispatcher.Trigger(Events.OnClickGround, pos);
    }
}
