/*
 * Service that gives the game access to the platform SDK by passing its SDK calls on to
 * PluginBridge.Instance. Run finds the ServiceCenter in the scene, connects the bridge to that
 * GameObject's OnNotifyResult, and only then reports ready to the runner. Results reach the game
 * through the Action given to SetActionListener.
 */
using System;
using UnityEngine;
using GG.ServiceFramework;

namespace TORVITRO.Service
{

    public class GiantPlatform : IGiantPlatform ,IService
    {
        public GiantPlatform()
        {
        }

        public void Run(IServiceRunner pRunner)
        {
            ServiceCenter center = UnityEngine.Object.FindObjectOfType<ServiceCenter>();
            if (null == center)
            {
                // With no ServiceCenter there is no GameObject to receive native replies, so Run
                // throws MissingComponentException and never calls Ready.
                throw new MissingComponentException("ServiceCenter");
            }
            // OnNotifyResult is defined on PluginBridgeListener. PluginBridgeListener.Instance
            // adds that component to this same ServiceCenter GameObject the first time it is
            // accessed, for example through SetActionListener.
            PluginBridge.Instance.Connect(center.gameObject.name, "OnNotifyResult");
            pRunner.Ready(); 
        }

        public void Pulse(float pDelta)
        {
        }

        public void Terminate()
        {
        }

        public string Id
        {
            get
            {
                return "com.norravel.ggservice.giantplatform";   
            }
        }

        public void InitGame(string gameID, string gameName, bool isLandScape)
        {
            PluginBridge.Instance.InitGame(gameID, gameName, isLandScape);
        }

        public void EnableDebugMode()
        {
            PluginBridge.Instance.EnableDebugMode();
        }

        public void SetActionListener(Action<GiantResult> listener)
        {
            // Replaces any earlier listener, because only one listener receives results.
            PluginBridgeListener.Instance.SetListener(listener);
        }

        public void LoginGame(bool isAutoLogin)
        {
            // This overload passes no zone ID or zone name, unlike the three-argument overload
            // below.
            PluginBridge.Instance.LoginGame(isAutoLogin);
        }

        public void LoginGame(string zoneID, string zoneName, bool isAutoLogin)
        {
            PluginBridge.Instance.LoginGame(zoneID, zoneName, isAutoLogin);
        }

        public void LogoutGame()
        {
            PluginBridge.Instance.LogoutGame();
        }

        public void SwitchAccount()
        {
            PluginBridge.Instance.SwitchAccount();
        }

        public void SetZoneID(string zoneID)
        {
            PluginBridge.Instance.SetZoneID(zoneID);
        }

        public bool IsLogined()
        {
            return PluginBridge.Instance.IsLogined();
        }

        public bool IsTrailAccount()
        {
            return PluginBridge.Instance.IsTrailAccount();
        }

        public void LoginWithUI()
        {
            PluginBridge.Instance.LoginWithUI();
        }

        public void Pay(string productID, string productName, int amount, string moneyName, string extra)
        {
            PluginBridge.Instance.Pay(productID, productName, amount, moneyName, extra);
        }

        public int GetChannelID()
        {
            return PluginBridge.Instance.GetChannelID();
        }
    }
}
