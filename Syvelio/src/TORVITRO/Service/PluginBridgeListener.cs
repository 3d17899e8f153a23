/*
 * MonoBehaviour created on first access that receives native result messages on the ServiceCenter
 * GameObject. It splits each message into a GiantResult and hands it to the single registered
 * listener. A message that arrives with no listener set is parsed and then dropped.
 */
using System;
using UnityEngine;
using GG.ServiceFramework;

namespace TORVITRO.Service
{
    internal class PluginBridgeListener : MonoBehaviour
    {
        private static PluginBridgeListener sInstance = null;
        private Action<GiantResult> mListener;

        public PluginBridgeListener()
        {
        }

        public static PluginBridgeListener Instance
        {
            get
            {
                // Unity's == also treats a destroyed component as null, so a destroyed listener is
                // replaced by a new one with no listener set. If no ServiceCenter exists, this
                // throws.
                if (null == sInstance)
                {
                    ServiceCenter center = UnityEngine.Object.FindObjectOfType<ServiceCenter>();
                    if (null == center)
                    {
                        throw new MissingComponentException("ServiceCenter");
                    }
                    sInstance = center.gameObject.AddComponent<PluginBridgeListener>();
                }
                return sInstance;
            }
        }

        public void SetListener(Action<GiantResult> pListener)
        {
            mListener = pListener;
        }

        public void OnNotifyResult(string pResult)
        {
            // Expects at least five fields. For example, "a|0|b|c|d" gives what "a", errCode "0",
            // account "b", openID "c" and token "d". Fewer fields throw IndexOutOfRangeException
            // before any listener runs.
            string[] args = pResult.Split('|');
            GiantResult result = new GiantResult();
            result.what = args[0];
            result.errCode = args[1];
            result.account = args[2];
            result.openID = args[3];
            result.token = args[4];
            if (null != mListener)
            {
                mListener(result);
            }
        }
    }

    public class GiantResult
    {
        public string what;
        public string errCode;
        public string account;
        public string openID;
        public string token;
    }
}
