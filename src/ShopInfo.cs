/// <summary>
/// Saved state of one shop. Static factories build defaults for shop ids 0 to 6, and only id 0
/// starts unlocked. Each starts at level 1 with produce speed level 0, stock 1 and one sell
/// employee, plus a two-slot employee-level array of zeros. Every call returns a new instance.
/// </summary>
public class ShopInfo : BaseSaveInfo {
    public int shopId;
    public int lv;
    public bool unlock;
    public int produceSpeedLv;
    public int[] sellEmployeeLvs;
    public int sellEmployeeNum;
    public int stock;

    public static ShopInfo GetDefaultBakeryShop() {
        return GetDefault(0, true);
    }

    public static ShopInfo GetDefaultWeaponShop() {
        return GetDefault(1, false);
    }

    public static ShopInfo GetDefaultTavernShop() {
        return GetDefault(2, false);
    }

    public static ShopInfo GetDefaultArmorShop() {
        return GetDefault(3, false);
    }

    public static ShopInfo GetDefaultFishShop() {
        return GetDefault(4, false);
    }

    public static ShopInfo GetDefaultStopeShop() {
        return GetDefault(5, false);
    }

    public static ShopInfo GetDefaultJewelryShop() {
        return GetDefault(6, false);
    }

    private static ShopInfo GetDefault(int id, bool unlock) {
        ShopInfo i = new ShopInfo();
        i.shopId = id;
        i.lv = 1;
        i.unlock = unlock;
        i.produceSpeedLv = 0;
        i.stock = 1;
        i.sellEmployeeLvs = new int[2];
        i.sellEmployeeNum = 1;
        return i;
    }
}
