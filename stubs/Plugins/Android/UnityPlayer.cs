// Stand-in for Unity's Android player class (com.unity3d.player.UnityPlayer): currentActivity is the one
// running activity.
using UnityEngine;

[JavaClass("com.unity3d.player.UnityPlayer")]
public static class UnityPlayer
{
    public static readonly UnityPlayerActivity currentActivity = new UnityPlayerActivity();
}
