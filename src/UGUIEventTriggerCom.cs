using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Passes the pointer events of its UI object on to the actions set on it.
/// </summary>
public class UGUIEventTriggerCom : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler {
    public Action onPointerClick;
    public Action onPointerDown;
    public Action onPointerUp;

    public void OnPointerClick(PointerEventData eventData) {
        if (onPointerClick != null) {
            onPointerClick();
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        if (onPointerDown != null) {
            onPointerDown();
        }
    }

    public void OnPointerUp(PointerEventData eventData) {
        if (onPointerUp != null) {
            onPointerUp();
        }
    }
}
