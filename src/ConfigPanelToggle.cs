/*
 * Flips a flag on click or on demand, tweening a background colour and a knob's local position
 * over half a second, then passing the new state to a callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class ConfigPanelToggle : MonoBehaviour
{
    public GameObject button;
    public Image bgImg;

    public Color disable;
    public Color enable;

    public Vector3 disableVec;
    public Vector3 enableVec;

    public Button btn;

    public Action<bool> toggleCallback;

    /// <summary>
    /// Start never calls Refresh, so the look at startup comes from the scene setup, not from this
    /// value.
    /// </summary>
    public bool isEnable = true;

    void Start()
    {
        btn.onClick.AddListener(Toggle);
    }

    void OnDestroy()
    {
        btn.onClick.RemoveListener(Toggle);
    }

    public void Toggle()
    {
        isEnable = !isEnable;
        Refresh();
    }

    public void SetEnable(bool flag)
    {
        // The callback still fires when flag equals the current state.
        isEnable = flag;
        Refresh();
    }

    void Refresh()
    {
        var color = isEnable ? enable : disable;
        var vec = isEnable ? enableVec : disableVec;

        bgImg.DOColor(color, 0.5f);
        button.transform.DOLocalMove(vec, 0.5f);
        toggleCallback?.Invoke(isEnable);
    }
}
