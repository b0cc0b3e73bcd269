/*
 * Inspector-set references for the rating dialog; RateusPanel indexes stars from 0 to 4.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RateusPanelCom : MonoBehaviour
{
    public List<Button> stars;
    public Transform starRoot;
    public Transform middleRoot;
    public Button rateBtn;
    public Button cancelBtn;
    public GameObject starGo;
    public GameObject urlGo;
}
