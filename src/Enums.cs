/// <summary>
/// Numbers fixed by the data's ShopType column.
/// </summary>
public enum eShopType {
    Bakery = 0,
    Weapon = 1,
    Tavern = 2,
    Armor = 3,
    Fish = 4,
    Stope = 5,
    Jewelry = 6,
    Gem = 7,
}

/// <summary>
/// Per-shop cost cuts are 0-6 and per-shop speed-ups 9-15 (DiamondShopModel counts on it); the
/// numbers are saved and match the data's DiamondType column.
/// </summary>
public enum eDiamondType {
    BakeryCostLow = 0,
    WeaponCostLow = 1,
    TavernCostLow = 2,
    ArmorCostLow = 3,
    FishCostLow = 4,
    StopeCostLow = 5,
    JewelryCostLow = 6,
    AllShopProduceCostLow = 7,
    AllShopSellCostLow = 8,
    BakerySpdUp = 9,
    WeaponSpdUp = 10,
    TavernSpdUp = 11,
    ArmorSpdUp = 12,
    FishSpdUp = 13,
    StopeSpdUp = 14,
    JewelrySpdUp = 15,
    AllShopSellSpdUp = 16,
    AllShopProfitUp = 17,
    TownProfitUp = 18,
    VIPBouns = 19,
}

/// <summary>
/// Numbers match the data's quest Type column.
/// </summary>
public enum eQuestType {
    ShopAchieveLv = 0,
    ShopServeNum = 1,
    TrafficLv = 2,
    UnlockShop = 3,
    UnlockSeller = 4,
    UnlockTown = 5,
    ReviceCoinFromMarket = 6,
    DiamondUpgradeToLv = 7,
    GetThiefReward = 8,
    GetMorePersonReward = 9,
    GetQuickProduce = 10,
    GetQuickSell = 11,
    GetDoubleReward = 12,
    GetQuickCoin = 13,
    GetCoin = 14,
    UpgradeSellLv = 15,
    UpgradeProduceLv = 16,
}

public enum eQuestRewardType {
    Coin = 0,
    Diamond = 1,
}

public enum eRewardVideoEventType {
    MorePersonVideo,
    QuickProduceVideo,
    QuickSellVideo,
    QuickCoinVideo,
    CatchThiefVideo,
}

public enum eVideoBtnState {
    Free,
    Active,
    InActive,
}

public enum eTownUnlockState {
    Locked,
    CantBuy,
    HasBought,
    Using,
}

public enum eAttribute {
    None,
    Coin,
    Time,
    Person,
    Stock,
}

/// <summary>
/// Where the install came from.
/// </summary>
public enum eInstallRef {
    None,
}

public enum eTutorialType {
    None,
}

public enum eTutorialHandType {
    Tap,
    SwipeBetween,
    SwipeOut,
}

public enum eProgressDirection {
    Horizontal_LeftToRight,
    Horizontal_RightToLeft,
    Vertical_BottomToTop,
    Vertical_TopToBottom,
}

public enum eRouterType {
    Normal,
    Cross,
    Shop,
    Dead,
}

public enum ePersonComeFrom {
    Normal,
    Ship,
}

public enum eArmyState {
    ComingIn,
    Wait,
    GoOut,
}

public enum eMiniShopState {
    CD,
    OnShow,
}
