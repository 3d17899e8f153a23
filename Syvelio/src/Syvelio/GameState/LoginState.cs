/*
 * Refreshes the server entry list, then logs in to the gateway. The result callback is empty, so
 * no further state change comes from this state.
 */
using UnityEngine;
using Syvelio.Scene;
using Syvelio.Res;
using Syvelio.Common.StateMachine;
using Syvelio.Common;
using Syvelio.Game;
using Syvelio.GameState;

namespace Syvelio.GameState
{
    /// <summary>
    /// 领域对象 登录
    /// </summary>
    class LoginState : State
    {
        public LoginState()
            : base()
        { 
        }

        protected override void OnEnter()
        {
            LoginModule.Instance.UpdateServerEntryList();
            TSingleton<GatewayManager>.Instance.LoginToGateway((bool success) =>
            {
            });
        }
    }


}
