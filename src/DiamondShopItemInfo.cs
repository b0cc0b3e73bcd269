/// <summary>
/// Plain pair of typeId and level, settable through either constructor.
/// </summary>
public class DiamondShopItemInfo {
    public int typeId;
    public int level;

    public DiamondShopItemInfo() { }

    public DiamondShopItemInfo(int t, int l) {
        typeId = t;
        level = l;
    }

}
