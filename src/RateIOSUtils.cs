public static class RateIOSUtils {
    /// <summary>
    /// Opens the iOS in-app review; false where there is none, so the caller opens the store page.
    /// </summary>
    public static bool GoToComment() {
        return false;
    }
}
