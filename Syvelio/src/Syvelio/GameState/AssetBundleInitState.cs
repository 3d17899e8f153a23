/*
 * State that loads the asset bundle manifest, then the starter scene, and moves to
 * BasicManagerInitState once that scene reports it has loaded.
 */
using Syvelio.Common;
using Syvelio.Common.StateMachine;
using Syvelio.Res;

namespace Syvelio.GameState
{
	class AssetBundleInitState : State
	{
		public string starterScene = "mainGameLoad";

		protected override void OnEnter()
		{
			LoadScene.Instance.OnLoadSceneCompleted += OnLoadSceneCompleted;
			
			Syvelio.Res.AssetBundleLoader.Instance.InitializeAssetBundleManifest(() =>
			{
				LoadScene.Instance.LoadSceneSync(starterScene);
			});
		}

		private void OnLoadSceneCompleted(string sceneName)
		{
			// The handler unsubscribes on the first completion of any scene, so a different scene
			// name leaves the state stuck here.
			LoadScene.Instance.OnLoadSceneCompleted -= OnLoadSceneCompleted;

			if (sceneName == starterScene)
			{
				Controller.ChangeState<BasicManagerInitState>();
			}
		}
	}
}
