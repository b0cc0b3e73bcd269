/*
 * Exposes GraphicRaycaster's protected blocking mask so callers can set at runtime which layers
 * block UI raycasts.
 */
using UnityEngine;
using UnityEngine.UI;

//射线检测，默认多层UI会造成多个物体可以点击，不易管控，因此做自定义修改
public class UIGraphicRaycaster : GraphicRaycaster
{
    //设置需要射线检测的layermask
    public void SetLayerMask(LayerMask m)
    {
        m_BlockingMask = m;
    }
}
