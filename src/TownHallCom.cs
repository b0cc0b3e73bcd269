using UnityEngine;

/// <summary>
/// The town hall: a tap opens the shop list and the traffic upgrade.
/// </summary>
public class TownHallCom : MonoBehaviour {
    public void OnClick(Vector3 pos) {
        Mgr.uiMgr.Add<ShopUnlockPanel>(true);
        EvtDispatcher.Trigger(Events.OnClickTownHall);
    }
}
