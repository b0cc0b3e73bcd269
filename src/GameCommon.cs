namespace GameCommon {
    /// <summary>
    /// The quest files import this namespace; nothing of theirs lives in it yet.
    /// </summary>
    internal static class GameCommonNamespace {
    }
}
