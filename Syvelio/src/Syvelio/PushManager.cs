/*
 * Handles callbacks from the GeTui SDK according to their event number. Errors and device tokens
 * are only logged. A received client ID is kept in the static clientID, and OnRecvClientID then
 * passes it with platformID to the Lua function GTSDKManager.OnRecvClientID.
 */
using Syvelio.Common;
using Syvelio.GameState;
using UnityEngine;
using LuaInterface;

namespace Syvelio
{
    public class PushManager
    {
        public static string clientID = string.Empty;

        private const int PlatformAndroid = 0;
        private const int PlatformiOS = 1;
        /// <summary>
        /// Starts as PlatformAndroid (0) and is sent to Lua along with the client ID.
        /// </summary>
        public static int platformID = PlatformAndroid;

        [NoToLua]
        public static void OnRecvGeTuiMessage(GeTui.GeTuiMessage message)
        {
            switch((GeTui.GeTuiEvent)message.eventNum)
            {
                case GeTui.GeTuiEvent.Error:
                    Debug.Log("GeTuiEvent.Error " + message.param1);
                    break;
                case GeTui.GeTuiEvent.RecvClientID:
                    clientID = message.param1;
                    Debug.LogFormat("GeTuiEvent.RecvClientID {0} clientID {1}", message.param1, clientID);
                    OnRecvClientID();
                    break;
                case GeTui.GeTuiEvent.RecvDeviceToken:
                    Debug.Log("GeTuiEvent.RecvDeviceToken " + message.param1);
                    break;
            }
        }
        /// <summary>
        /// The ID is forwarded only when the current game state is GameWorldState, a Lua manager
        /// exists and the ID is non-empty. An ID that arrives earlier still stays in clientID, but
        /// this call sends nothing.
        /// </summary>
        private static void OnRecvClientID()
        {
            if (TSingletonMono<Root>.Instance.GameStateConroller.CurrentState is GameWorldState)
            {
                if (LuaManager.getInstance() == null)
                {
                    return;
                }

                if (string.IsNullOrEmpty(clientID))
                {
                    return;
                }

                LuaManager.getInstance().CallFunction("GTSDKManager.OnRecvClientID", clientID, platformID);
            }
        }

    }
}
