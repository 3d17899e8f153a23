/*
 * Starts scene loads through the asset bundle loader, then polls the returned AsyncOperation each
 * frame, pushing its progress to the loading screen and raising OnLoadSceneCompleted with the
 * scene name once it finishes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene: Syvelio.Common.TSingletonMono<LoadScene>
{

	public delegate void LoadSceneCompleted(string sceneName);

	AsyncOperation asyncOp;

	public event LoadSceneCompleted OnLoadSceneCompleted;
	
	private string currentLoadScene = string.Empty;

	void Update()
	{
		if (null == asyncOp)
			return;
		if (!asyncOp.isDone)
		{
			if (null != UILoadingManager.Instance)
			{
				UILoadingManager.Instance.SetProgress(asyncOp.progress);
			}
		}
		if (asyncOp.isDone)
		{
			if (null != UILoadingManager.Instance)
			{
				UILoadingManager.Instance.SetProgress(1f);
			}
			// Clearing the operation before raising the event stops further polling, and a handler
			// that starts another load does not have its new operation wiped out afterwards.
			asyncOp = null;
			if (null != OnLoadSceneCompleted)
				OnLoadSceneCompleted(currentLoadScene);
		}
	}

	public void LoadSceneSync(string sceneName)
	{
		if (string.IsNullOrEmpty(sceneName))
		{
			Syvelio.Util.Logger.LogError("LoadScene: sceneName is null or empty");
			return;
		}
		// The name is stored before loading, so a second call before completion changes the name
		// reported to listeners.
		currentLoadScene = sceneName;
		Syvelio.Res.AssetBundleLoader.Instance.LoadLevelAsset(
			sceneName, 
			(AsyncOperation op) =>
			{
				asyncOp = op;
			},
			false);
	}

	public void LoadSceneAsync(string sceneName)
	{
		if (string.IsNullOrEmpty(sceneName))
		{
			Syvelio.Util.Logger.LogError("LoadScene: sceneName is null or empty");
			return;
		}
		currentLoadScene = sceneName;
		Syvelio.Res.AssetBundleLoader.Instance.LoadLevelAssetAsync(
			sceneName,
			(AsyncOperation op) =>
			{
				asyncOp = op;
			},
			false);
	}
}
