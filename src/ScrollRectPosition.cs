/*
 * Start zeroes elasticity and deceleration and moves the grid to the origin; Update counts
 * resetPositionSec down, then restores 0.1 and 0.135 and destroys only this component.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新商品弹出时滑动到初始位置
/// </summary>
public class ScrollRectPosition : MonoBehaviour
{
    public float resetPositionSec = 0.5f;
    private ScrollRect selfRect;
    public GameObject grid;
    void Start()
    {
        selfRect = GetComponent<ScrollRect>();
        selfRect.elasticity = 0f;
        selfRect.decelerationRate = 0f;
        grid.transform.localPosition =Vector3.zero;
    }
    void Update()
    {
        resetPositionSec-= Time.deltaTime;
        if (resetPositionSec < 0f)
        {
            selfRect.elasticity = 0.1f;
            selfRect.decelerationRate = 0.135f;
            Destroy(this);
        }
    }
}
