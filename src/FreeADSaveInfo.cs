/// <summary>
/// How many small thief and quick-coin claims remain without a video.
/// </summary>
public class FreeADSaveInfo : BaseSaveInfo {
    private const int FREE_TIMES = 3;

    public int freeThiefTime;
    public int freeQuickCoinTime;

    public override void InitDefault() {
        freeThiefTime = FREE_TIMES;
        freeQuickCoinTime = FREE_TIMES;
    }
}
