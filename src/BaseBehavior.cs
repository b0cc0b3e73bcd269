/*
 * Base component whose static APP_QUIT flag turns true when the application quits.
 */
using UnityEngine;

public class BaseBehavior : MonoBehaviour
{
    public static bool APP_QUIT = false;

    public virtual void OnApplicationQuit() {
        APP_QUIT = true;
    }
}
