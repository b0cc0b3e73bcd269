/*
 * Shows progress through the Image's fillAmount and clamps input to 0..1, so 1.3 shows a full bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIProgressFillBarCom : MonoBehaviour
{
    public Image img;

    private void Awake()
    {
        img = GetComponent<Image>();
    }

    public void SetProgress(float v)
    {
        img.fillAmount = Mathf.Clamp(v, 0f, 1f);
    }
}
