/// <summary>
/// Saved state of one town: id, name, person level, its shops and an unlocked flag. Four static
/// factories build default towns with ids 0 to 3, and only id 0 starts unlocked. Each town gets its
/// own fresh shops for ids 0 to 6, in that order, where only the first shop is unlocked. Person
/// level starts at 0, and name is never set, so it stays null. The factories differ only in id and
/// unlocked flag. GameSaveManager matches towns by this id when saving and when looking up static
/// town data, so each id should appear once among a player's towns.
/// </summary>
public class TownInfo {
    public int id;
    public string name;
    public int personLv;
    public ShopInfo[] shops;
    public bool unlocked;

    public static TownInfo GetDefaultTown1() {
        TownInfo t = new TownInfo();
        t.id = 0;
        t.shops = new ShopInfo[]
        {
            ShopInfo.GetDefaultBakeryShop(),
            ShopInfo.GetDefaultWeaponShop(),
            ShopInfo.GetDefaultTavernShop(),
            ShopInfo.GetDefaultArmorShop(),
            ShopInfo.GetDefaultFishShop(),
            ShopInfo.GetDefaultStopeShop(),
            ShopInfo.GetDefaultJewelryShop()
        };
        t.personLv = 0;
        t.unlocked = true;
        return t;
    }

    public static TownInfo GetDefaultTown2() {
        TownInfo t = new TownInfo();
        t.id = 1;
        t.shops = new ShopInfo[]
        {
            ShopInfo.GetDefaultBakeryShop(),
            ShopInfo.GetDefaultWeaponShop(),
            ShopInfo.GetDefaultTavernShop(),
            ShopInfo.GetDefaultArmorShop(),
            ShopInfo.GetDefaultFishShop(),
            ShopInfo.GetDefaultStopeShop(),
            ShopInfo.GetDefaultJewelryShop()
        };
        t.personLv = 0;
        t.unlocked = false;
        return t;
    }

    public static TownInfo GetDefaultTown3() {
        TownInfo t = new TownInfo();
        t.id = 2;
        t.shops = new ShopInfo[]
        {
            ShopInfo.GetDefaultBakeryShop(),
            ShopInfo.GetDefaultWeaponShop(),
            ShopInfo.GetDefaultTavernShop(),
            ShopInfo.GetDefaultArmorShop(),
            ShopInfo.GetDefaultFishShop(),
            ShopInfo.GetDefaultStopeShop(),
            ShopInfo.GetDefaultJewelryShop()
        };
        t.personLv = 0;
        t.unlocked = false;
        return t;
    }

    public static TownInfo GetDefaultTown4() {
        TownInfo t = new TownInfo();
        t.id = 3;
        t.shops = new ShopInfo[]
        {
            ShopInfo.GetDefaultBakeryShop(),
            ShopInfo.GetDefaultWeaponShop(),
            ShopInfo.GetDefaultTavernShop(),
            ShopInfo.GetDefaultArmorShop(),
            ShopInfo.GetDefaultFishShop(),
            ShopInfo.GetDefaultStopeShop(),
            ShopInfo.GetDefaultJewelryShop()
        };
        t.personLv = 0;
        t.unlocked = false;
        return t;
    }
}
