/*
 * Shows a video icon or a loading icon depending on whether the button is interactable, checking
 * at most every 0.5 seconds of Time.time. When the no-ad purchase is recorded at Awake, both icons
 * are hidden every frame instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIADBtnStateCom : MonoBehaviour
{
    public Button btn;
    public GameObject videoIcon;
    public GameObject loadingIcon;

    float lastCheckTime = 0;
    bool isADFree = false;

    private void Awake()
    {
        btn = GetComponent<Button>();
        // Read once, so a purchase made while this object exists only takes effect when it is
        // created again.
        isADFree = SaveStatic.HasBoughtNoAd();
    }

    void Start()
    {
        
    }

    private void Update()
    {
        if (isADFree)
        {
            videoIcon.SetActive(false);
            loadingIcon.SetActive(false);
            return;
        }
        // The 0.5-second throttle means an icon can lag the button's state by up to half a second.
        if (btn != null && Time.time - lastCheckTime > 0.5f)
        {
            lastCheckTime = Time.time;
            videoIcon.SetActive(btn.interactable);
            loadingIcon.SetActive(!btn.interactable);
        }
    }
}
