/*
 * Extends the framework save manager with four saved records (pay, player, diamond shop, no-ad)
 * and the models built from them. Init must run before any getter. It runs base Init and InitData
 * for two types, then InitInfo loads the records, then InitModel builds one TownModel per saved
 * town plus the DiamondShopModel. Autosave hooks into SupportBehavior's update list in the
 * constructor and unhooks in Dispose. It then writes all four records back at most once per
 * AUTO_SAVE_GAP.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSaveManager : CFramework.SaveManager {
    PayInfo pay;
    PlayerInfo player;
    DiamondShopInfo diamondShop;
    DiamondShopModel diamondModel;
    NoADInfo noad;

    List<TownModel> townModels = new List<TownModel>();

    /// <summary>
    /// 自动保存时间间隔
    /// </summary>
    public const float AUTO_SAVE_GAP = 0.5f;

    /// <summary>
    /// 上一次自动保存时间
    /// </summary>
    private float lastSaveTime;

    public GameSaveManager(ILoadManager _loadMgr, SaveFactory _saveFty)
        : base(_loadMgr, _saveFty) {
        // Registration happens only if SupportBehavior exists at construction time; otherwise
        // OnUpdate never runs and AutoSave has to be called by hand.
        if(SupportBehavior.inst != null){
			SupportBehavior.inst.m_onUpdate.Add(OnUpdate);
		}
    }

    private void InitInfo() {
        pay = Load<PayInfo>();
        player = Load<PlayerInfo>();
        diamondShop = Load<DiamondShopInfo>();
        noad = Load<NoADInfo>();
    }

    private void InitModel() {
        // Reads player, so InitInfo must already have run; each saved town is paired with static
        // data looked up by its id.
        List<TownInfo> towns = player.GetAllTowns();
        for (int i = 0; i < towns.Count; i++) {
            TownInfo t = towns[i];
            TownData td = DicStatic.GetTownDataById(t.id);
            townModels.Add(new TownModel(td, t, Mgr.protoMgr.GetData().m_TrafficData));
        }

        diamondModel = new DiamondShopModel(DicStatic.GetAllDiamondShopData(), diamondShop);
    }

    public List<TownModel> GetAllTownModels() {
        return townModels;
    }

    public TownModel GetTownModelById(int id) {
        foreach (TownModel t in townModels) {
            if (t.GetId() == id) return t;
        }
        // An unknown id throws rather than returning null, so callers must pass an id present in
        // the player's towns.
        throw new System.Exception("Found no town by id:" + id);
    }

    public override void Init() {
        base.Init();
        InitData<DiamondShopInfo>();
        InitData<PayInfo>();
        InitInfo();
        InitModel();
    }

    public PlayerInfo GetPlayer() {
        return player;
    }

    public TownModel GetCurrentTownModel() {
        int id = GetPlayer().currentTownId;
        return GetTownModelById(id);
    }

    public DiamondShopInfo GetDiamondShop() {
        return diamondShop;
    }

    public PayInfo GetPayInfo() {
        return pay;
    }

    public DiamondShopModel GetDiamondModel() {
        return diamondModel;
    }
    public NoADInfo GetNoADInfo() {
        return noad;
    }
    public void SaveTown(TownInfo t) {
        // Replaces every entry with a matching id in memory only; it reaches storage on the next
        // AutoSave, and an unmatched id changes nothing.
        for (int i = 0; i < player.towns.Length; i++) {
            if (player.towns[i].id == t.id) {
                player.towns[i] = t;
            }
        }
    }

    public void AutoSave() {
        Save<PayInfo>(pay);
        Save<PlayerInfo>(player);
        Save<DiamondShopInfo>(diamondShop);
        Save<NoADInfo>(noad);
    }

    private void OnUpdate() {
        // lastSaveTime starts at 0, so the first save happens once Time.time passes 0.5; after
        // that, each save waits until 0.5 s have passed since the last one.
        if (Time.time - AUTO_SAVE_GAP > lastSaveTime) {
            lastSaveTime = Time.time;
            AutoSave();
        }
    }

    public override void Dispose() {
        base.Dispose();
        if (SupportBehavior.inst != null) {
            SupportBehavior.inst.m_onUpdate.Remove(OnUpdate);
        }
    }
}
