/*
 * UI row with a name text, a value text and a background image, and each of them is set by its own
 * method.
 */
using UnityEngine;
using UnityEngine.UI;

public class TownHallAttributeItemCom : MonoBehaviour
{
    public Text attributeNameTxt;
    public Text attributeValueTxt;
    public Image bg;

    public void SetAttributeName(string txt){
      attributeNameTxt.text = txt;
    }

    public void SetAttributeValue(string txt){
      attributeValueTxt.text = txt;
    }

    public void SetBGColor(Color c){
      bg.color = c;
    }
}
