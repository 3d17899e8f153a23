/*
 * Starts platform login on entry. A successful result moves to LoginFLServerState; a failed one
 * leaves the machine in this state, and this code neither retries nor shows a message.
 */
using Syvelio.Common.StateMachine;
using Syvelio.World.March;
using Syvelio.UI;
using Syvelio.Scene;
using Syvelio.UI.UIFloat;
using Syvelio.Common;
using Syvelio.Game;

namespace Syvelio.GameState
{
    /// <summary>
    /// 登录平台
    /// </summary>
    class LoginPlatformState : State
    {
        public LoginPlatformState()
            : base()
        { 
        }

        protected override void OnEnter()
        {
            TSingleton<PlatformManager>.Instance.LoginToPlatform(LoginToPlatformResult);
        }

        private void LoginToPlatformResult(bool success)
        {
            if (success)
            {
                Controller.ChangeState<LoginFLServerState>();
            }
            else
            {
            }
        }
    }

}
