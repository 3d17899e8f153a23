/*
 * Holds one lazily created clipboard bridge per process: the iOS or Android subclass on those
 * platforms, otherwise this base class, whose Paste returns an empty string and whose Copy does
 * nothing.
 */
using UnityEngine;
using TORVITRO.ServiceFramework;
namespace TORVITRO.Service
{
    public class ClipBoardBridge
    {
        private static ClipBoardBridge sInstance = null;

        public static ClipBoardBridge Instance
        {
            get
            {
                if (null == sInstance)
                {
                    // The platform is checked only on first access; every later call returns the
                    // cached instance.
                    switch (Application.platform)
                    {
                        case RuntimePlatform.IPhonePlayer:
                            sInstance = new ClipBoardBridgeIOS();
                            break;
                        case RuntimePlatform.Android:
                            sInstance = new ClipBoardBridgeAndroid();
                            break;
                        default:
                            sInstance = new ClipBoardBridge();
                            break;
                    }
                }
                return sInstance;
            }
        }


        public virtual string Paste()
        {
            return string.Empty;
        }
        public virtual void Copy(string content) { }
    }
}
