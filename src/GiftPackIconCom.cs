/*
 * Gift-pack icon with a countdown. InitData looks up the children, sets the sprite at native size,
 * and stores the show time and duration. Update refreshes the remaining-time text once per second
 * and destroys the icon when no time is left. Update uses dateTxt, so InitData must run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

public class GiftPackIconCom : MonoBehaviour {
    public Button btn;
    public Text dateTxt;
    public Image img;

    private int giftId;
    private int durationHour;
    private string priceNum;
    private DateTime shownTime;
    private float lastCheckTime;

    public void InitData(Sprite sp, DateTime showDate, int durHour, int id, string price) {
        btn = GetComponent<Button>();
        dateTxt = transform.Find("TimeLeftTxt").GetComponent<Text>();
        img = transform.Find("BGImg").GetComponent<Image>();

        btn.onClick.AddListener(OnClick);
        img.sprite = sp;
        img.SetNativeSize();
        durationHour = durHour;
        shownTime = showDate;
        giftId = id;
        priceNum = price;
    }

    private void OnClick() { }

    private void Update() {
        // lastCheckTime starts at 0, so the first refresh happens once Time.time reaches 1 second.
        if (Time.time - lastCheckTime >= 1) {
            lastCheckTime = Time.time;
            dateTxt.text = TimeUtils.GetTimeStrExact(GetLastSec(), false);
            if (GetLastSec() <= 0)
                Destroy(gameObject);
        }
    }

    private int GetLastSec() {
        TimeSpan elapsed = DateTime.Now - shownTime;
        // Uses the local clock. With durHour 2 and the pack shown 30 minutes ago, this gives
        // 7200-1800=5400 seconds, and it goes negative after expiry.
        return durationHour * 60 * 60 - (int) elapsed.TotalSeconds;
    }
}
