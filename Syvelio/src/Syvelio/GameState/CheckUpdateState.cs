/*
 * State that asks ResourceManager for a version check and acts on the result. Latest moves to
 * CheckServerStatusState. Hotpatch reloads the Launcher scene asynchronously, and Update polls it
 * every tick before moving to AssetBundleInitState. Reinstall and error only log.
 */
using Syvelio.Common.StateMachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Syvelio.Common;

namespace Syvelio.GameState
{
	class CheckUpdateState : State
	{
		private AsyncOperation asyncOp = null;

		protected override void OnEnter()
		{
			ResourceManager.Instance.CheckUpdate(CheckUpdateFinishCallBack);
		}

		void CheckUpdateFinishCallBack(ResourceManager.CheckServerVersionStatus status)
		{
			switch (status)
			{
				case ResourceManager.CheckServerVersionStatus.Latest:
					Controller.ChangeState<CheckServerStatusState>();
					break;
				case ResourceManager.CheckServerVersionStatus.Update_Hotpatch:
					{
						TSingletonMono<uGUI_Init>.TryResetInstance();
						// Only this case sets asyncOp, so Update does nothing on the other paths.
						asyncOp = SceneManager.LoadSceneAsync("Launcher");
					}
					break;
				case ResourceManager.CheckServerVersionStatus.Update_ReInstall:
					Debug.Log("CheckUpdateState.CheckUpdateFinishCallBack Update ReInstall");
					break;
				case ResourceManager.CheckServerVersionStatus.Error:
				default:
					Debug.LogError("CheckUpdateState.CheckUpdateFinishCallBack Error");
					break;
			}
		}

		public override void Update(float delta)
		{
			if (asyncOp == null)
			{
				return;
			}

			if (asyncOp.isDone)
			{
				// Cleared before the state change so the transition happens only once.
				asyncOp = null;
				Controller.ChangeState<AssetBundleInitState>();
			}
		}
	}
}
