// Stand-in for the app's Android application object (android.app.Application), the context that
// UnityPlayerActivity.getApplicationContext hands out and SDKs are initialised with; it holds nothing.
using UnityEngine;

[JavaClass("android.app.Application")]
public class AndroidApplication
{
}
