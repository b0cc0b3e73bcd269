/// <summary>
/// A manager that Mgr starts: Init, then IsInited (or CanSkip) before the next one.
/// </summary>
public interface IMgr {
    void Init();
    bool IsInited();
    bool CanSkip();
    void Dispose();
}

/// <summary>
/// What saves are read through.
/// </summary>
public interface ILoadManager {
    bool IsInited();
}
