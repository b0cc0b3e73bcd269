/*
 * On Awake, initializes the manager hub and then switches to the game scene in its completion
 * callback.
 */
using UnityEngine;

public class S0_InitScene : MonoBehaviour {
    private void Awake() {
        Mgr.inst.Init(() => {
            SceneStatic.ChangeGameScene();
        });
    }

}
