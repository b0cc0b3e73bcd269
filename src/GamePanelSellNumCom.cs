/*
 * Floating number that rises 50 units per second above its target's projected position and
 * destroys itself after one second.
 */
using UnityEngine;

public class GamePanelSellNumCom : GamePanelIconCom {
    private float startTime;

    private void Start() { }

    protected override void Update() {
        // Replaces base.Update, so RefreshPos alone does the positioning.
        RefreshPos();
        RefreshLife();
    }

    public void RefreshPos() {
        // A value of 0 marks the start as not yet set, so the clock begins on the first refresh.
        if (startTime == 0)
            startTime = Time.time;
        transform.localPosition = GetPos() + new Vector3(0, (Time.time - startTime) * 50, 0);
    }

    private void RefreshLife() {
        if ((Time.time - startTime) > 1)
            Destroy(gameObject);
    }
}
