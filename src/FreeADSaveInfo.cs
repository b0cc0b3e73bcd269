/// <summary>
/// How many small thief and quick-coin claims remain without a video.
/// </summary>
public class FreeADSaveInfo : BaseSaveInfo {
    public const int FREE_TIMES = 3;

    public int freeThiefTime;
    public int freeQuickCoinTime;

    public override void InitDefault() {
        freeThiefTime = FREE_TIMES;
        freeQuickCoinTime = FREE_TIMES;
    }
}
