/// <summary>
/// The base of every save; a new save is filled by InitDefault.
/// </summary>
public class BaseSaveInfo {
    public virtual void InitDefault() {
    }
}
