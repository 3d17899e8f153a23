// Stand-in for Unity's Android activity (com.unity3d.player.UnityPlayerActivity), reached as
// UnityPlayer.currentActivity: getApplicationContext gives the one application object.
using UnityEngine;

[JavaClass("com.unity3d.player.UnityPlayerActivity")]
public class UnityPlayerActivity
{
    static readonly AndroidApplication s_application = new AndroidApplication();

    public AndroidApplication getApplicationContext()
    {
        return s_application;
    }
}
