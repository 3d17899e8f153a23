/*
 * Sets up managers on entry and then moves straight to LoginPlatformState. The SDK context is
 * created and initialised, Lua's "initManagers" function is called, GameTime starts, and the
 * screen is kept from sleeping.
 */
using UnityEngine;
using Syvelio.Common.StateMachine;
using Syvelio.Res;
using Syvelio.Resource;
using Syvelio.Game;

namespace Syvelio.GameState
{
    //游戏管理器初始化状态
    class ManagerInitState : State
    {
        public ManagerInitState()
            : base()
        { 
        }

        protected override void OnEnter()
        {
            InitManager();
            StartLogin();
        }

        private void InitManager()
        {
            SDK.Lib.Ctx.instance();
            SDK.Lib.Ctx.m_instance.init();
            LuaManager.getInstance().CallFunction("initManagers");
            GameTime.Instance.Init();

            //set default value
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        private void StartLogin()
        {
            Controller.ChangeState<LoginPlatformState>();
        }
    }


}
