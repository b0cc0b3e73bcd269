/*
 * Gives the Button on this GameObject a click effect. Awake subscribes OnClicked, which sets the
 * scale to 1.1, tweens it back to 1 over 0.3 seconds and plays clickEff; OnDestroy unsubscribes
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class ButtonClickEffectCom: MonoBehaviour
{
    private Button btn;
    public ParticleSystem clickEff;

    void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(OnClicked);
    }

    void OnClicked()
    {
        // If no particle system is assigned, the click does nothing, including the scale pulse.
        if (btn != null && clickEff != null)
        {
            transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            transform.DOScale(1, 0.3f);
        clickEff.gameObject.SetActive(true);
        clickEff.Play();
        }
    }

    void OnDestroy()
    {
        if (btn != null)
        {
            btn.onClick.RemoveListener(OnClicked);
        }
    }
}
