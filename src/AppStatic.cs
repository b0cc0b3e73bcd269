/// <summary>
/// App state shared by the statics.
/// </summary>
public static class AppStatic {
    public static bool isFocusedGame = true;
}
