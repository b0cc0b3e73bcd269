/// <summary>
/// Saved record whose defaults, applied after the base defaults, are a lastVideoCount of 3 and an
/// empty lastClickVideoTime.
/// </summary>
public class DallorShopFreeDiamondInfo : BaseSaveInfo {
    public int lastVideoCount;
    public string lastClickVideoTime;

    public override void InitDefault() {
        base.InitDefault();
        lastVideoCount = 3;
        lastClickVideoTime = "";
    }
}
