/*
 * Displays one attribute row: a name text, a value text, a background color and one of four icons
 * chosen by attribute kind.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class ShopInfoAttributeItemCom : MonoBehaviour
{
    public Text attributeNameTxt;
    public Text attributeValueTxt;
    public Image bg;

    public GameObject coinIcon;
    public GameObject timeIcon;
    public GameObject personIcon;
    public GameObject stockIcon;


    public void SetAttributeName(string txt)
    {
        attributeNameTxt.text = txt;
    }

    public void SetAttributeValue(string txt)
    {
        attributeValueTxt.text = txt;
    }

    /// <summary>
    /// Hides all four icons first so at most one shows; None falls back to the coin icon, and an
    /// unlisted value leaves every icon hidden while still applying the color.
    /// </summary>
    public void SetIcon(eAttribute attr,Color color)
    {
        coinIcon.SetActive(false);
        timeIcon.SetActive(false);
        personIcon.SetActive(false);
        stockIcon.SetActive(false);
        bg.color = color;
        switch (attr)
        {
            case eAttribute.Coin:
                coinIcon.SetActive(true);
                break;
            case eAttribute.Time:
                timeIcon.SetActive(true);
                break;
            case eAttribute.Person:
                personIcon.SetActive(true);
                break;
            case eAttribute.Stock:
                stockIcon.SetActive(true);
                break;
            case eAttribute.None:
                coinIcon.SetActive(true);
                break;

        }
    }
}
