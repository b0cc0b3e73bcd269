public static class SignupUtils {
    /// <summary>
    /// The days the player has checked in.
    /// </summary>
    public static int GetSignupDays() {
        return PlayerStatic.GetSignupDays();
    }
}
