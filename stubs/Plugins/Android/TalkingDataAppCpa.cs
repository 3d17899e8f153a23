// Stand-in for TalkingData's ad-tracking SDK Java class (com.tendcloud.appcpa.TalkingDataAppCpa) behind
// CALMENO.TalkingData.AdTracking.TalkingDataAdTracking: it keeps what it is told (nothing is sent anywhere).
using System.Collections.Generic;
using UnityEngine;

[JavaClass("com.tendcloud.appcpa.TalkingDataAppCpa")]
public static class TalkingDataAppCpa
{
    public static AndroidApplication Context { get; private set; }
    public static string AppID { get; private set; }
    public static string ChannelID { get; private set; }
    public static bool VerboseLogDisabled { get; private set; }

    /// <summary>Every event in order, as "onRegister:account" and the like.</summary>
    public static readonly List<string> Events = new List<string>();

    public static void init(AndroidApplication context, string appID, string channelID)
    {
        Context = context;
        AppID = appID;
        ChannelID = channelID;
    }

    public static void setVerboseLogDisable()
    {
        VerboseLogDisabled = true;
    }

    public static void onRegister(string account)
    {
        Events.Add("onRegister:" + account);
    }

    public static void onLogin(string account)
    {
        Events.Add("onLogin:" + account);
    }

    public static void onCreateRole(string roleName)
    {
        Events.Add("onCreateRole:" + roleName);
    }

    public static void onReceiveDeepLink(string url)
    {
        Events.Add("onReceiveDeepLink:" + url);
    }
}
