/*
 * State that initializes gestures, audio, UI and Lua on entry, loads the audio settings, then
 * moves on to GameEntryInitState.
 */
using UnityEngine;
using Syvelio.Common;
using Syvelio.Common.StateMachine;
using Syvelio.GameState;

namespace Syvelio.GameState
{
	class BasicManagerInitState : State
	{
		protected override void OnEnter()
		{
			InitBasicManager();
			// The transition happens inside OnEnter, so every init step above must finish
			// synchronously.
			Controller.ChangeState<GameEntryInitState>();
		}

		void InitBasicManager()
		{
			Root.Instance.InitFingerGestures();
			Root.Instance.InitAudioManager();

			TSingletonMono<uGUI_Init>.TryResetInstance();
			uGUI_Init.Instance.InitUGUI();

			TSingleton<LuaManager>.TryResetInstance();
			LuaManager.Instance.InitLua();
			
			AudioManager.Instance.LoadSetting();
		}
	}
}
