/*
 * Finds its child references by fixed hierarchy paths in Awake. If Container/HandContainer,
 * HandImg or EvtLayer is renamed or moved, Find returns null and the GetComponent call on it
 * throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialHandPanelCom : MonoBehaviour
{
    public Image HandImg;
    public Transform handContainer;
    public UGUIEventTriggerCom evtTrigger;

    private void Awake()
    {
        HandImg = transform.Find("Container/HandContainer/HandImg").GetComponent<Image>();
        handContainer = transform.Find("Container/HandContainer");
        evtTrigger = transform.Find("EvtLayer").GetComponent<UGUIEventTriggerCom>();
    }
}
