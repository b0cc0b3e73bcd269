/*
 * Records the starting window size, hides its own object in non-editor builds other than WebGL and
 * desktop players, and, when its button is pressed, either reveals its child objects (editor) or
 * flips full-screen mode and picks a matching resolution.
 */
using UnityEngine;
using UnityEngine.UI;

public class GE_ToggleFullScreenUI : MonoBehaviour 
{
    /// <summary>
    /// Width and height captured once in Start, used to size the window when the toggle goes back
    /// to windowed mode.
    /// </summary>
    int m_DefWidth;
    int m_DefHeight;

	// Use this for initialization
	void Start () 
	{
        // Read before any resolution change so the windowed branch of the toggle can return to
        // this size.
        m_DefWidth = Screen.width;
        m_DefHeight = Screen.height;
	
        // Toggle FullScreen UI is only for enabled on standalone player
        if (!Application.isEditor)
        {
            if (Application.platform == RuntimePlatform.WebGLPlayer
                || Application.platform == RuntimePlatform.WindowsPlayer
                || Application.platform == RuntimePlatform.OSXPlayer
                || Application.platform == RuntimePlatform.LinuxPlayer)
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
	
	// Update is called once per frame
	void Update () 
	{
		
	}

    public void OnButton_ToggleFullScreen()
    {
        // If is editor check activated.
        if (Application.isEditor)
        {
            // In the editor the screen mode is never changed; the button disables itself and
            // activates every direct child instead.
            if (this.gameObject.activeSelf)
            {
                gameObject.GetComponent<Button>().interactable = false;

                foreach (Transform item in transform)
                {
                    item.gameObject.SetActive(true);
                }
            }
        }
        // In case webplayer or Standalone Player
        else
        {
            Screen.fullScreen = !Screen.fullScreen;

            // The branch is chosen by the value read right after the assignment above: false leads
            // to full screen at the monitor's current resolution, true to a window of the size
            // recorded in Start.
            if (Screen.fullScreen == false)
            {
                Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
            }
            else
            {
                Screen.SetResolution(m_DefWidth, m_DefHeight, false);
            }
        }
    }
}
