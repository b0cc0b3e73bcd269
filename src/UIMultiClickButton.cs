using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An upgrade button: each click runs the callback set last.
/// </summary>
public class UIMultiClickButton : MonoBehaviour {
    private Action cb;

    private void Awake() {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void SetCallback(Action c) {
        cb = c;
    }

    /// <summary>
    /// Shows or hides the button.
    /// </summary>
    public void SetActive(bool flag) {
        gameObject.SetActive(flag);
    }

    private void OnClick() {
        if (cb != null) {
            cb();
        }
    }
}
