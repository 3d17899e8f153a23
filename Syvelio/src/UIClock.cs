/*
 * Shows the server time, counted in seconds after the UTC Unix epoch by GameTime, in clockText
 * using timeFormat, refreshing about once per real-time second.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIClock : MonoBehaviour {
    public Text clockText;

    float counter = 0f;

    public string timeFormat = "yyyy-MM-dd HH:mm:ss";

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if ((clockText == null) || string.IsNullOrEmpty(timeFormat))
            return;

        // Real time ignores Time.timeScale. Because counter starts at 0, the first refresh waits
        // until startup is over one second old.
        if (Time.realtimeSinceStartup - counter > 1f) {

            UpdateTime();
            counter = Time.realtimeSinceStartup;
        }
    }

    void UpdateTime() {
        DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        clockText.text = dateTime.AddSeconds((double)GameTime.Instance.GetServerTime()).ToString(timeFormat);
    }
}
