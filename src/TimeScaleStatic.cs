using UnityEngine;

/// <summary>
/// The app's own clock (unscaled, from the start of the app) and the game pause.
/// </summary>
public class TimeScaleStatic : MonoSingleton<TimeScaleStatic> {
    public float GetAppTime() {
        return Time.realtimeSinceStartup;
    }

    public static void PauseGame() {
        Time.timeScale = 0;
    }

    public static void ResumeGame() {
        Time.timeScale = 1;
    }
}
