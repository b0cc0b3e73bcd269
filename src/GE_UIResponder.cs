/*
 * At start, writes the configured title into the Text component of a scene object named "Text
 * Package Title", if one exists; the button handler opens the configured URL.
 */
using UnityEngine;
using UnityEngine.UI;

public class GE_UIResponder : MonoBehaviour 
{
    public string m_PackageTitle = "-";
    public string m_TargetURL = "www.unity3d.com";
	// Use this for initialization
	void Start () 
	{
        GameObject targetText = GameObject.Find("Text Package Title");
        if (targetText != null)
        {
            targetText.GetComponent<Text>().text = m_PackageTitle;
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

    public void OnButton_AssetName()
    {
        Application.OpenURL(m_TargetURL);
    }
}
