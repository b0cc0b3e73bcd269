/*
 * Saved flag hasShownTutorial, false by default before base defaults.
 */
using UnityEngine;

public class SignupTutorialInfo : BaseSaveInfo {
    public bool hasShownTutorial;

    public override void InitDefault() {
        hasShownTutorial = false;
        base.InitDefault();
    }
}
