/*
 * Loads a JSON settings file into a singleton that holds a StaticConfigModel and keeps the
 * defaults when the file is absent.
 */
using Syvelio.Common;
using UnityEngine;

namespace Syvelio.Resource.Config
{
	public class StaticConfigModel
	{
		/// <summary>
		/// This default stays in place when the file is missing.
		/// </summary>
		public int		channel = 1;
	}

	public class StaticConfig : TSingleton<StaticConfig>
	{
		public const string ConfigFileName = "staticconfig.json";

		public StaticConfig()
		{
			DataModel = new StaticConfigModel();
		}

		// global data model
		public StaticConfigModel DataModel
		{
			get ; private set;
		}

		public void LoadConfig()
		{
			if (!ResourceManager.IsFileExist(ConfigFileName))
			{
				return;
			}

			string s = ResourceManager.ReadFileContent(ConfigFileName);
			DataModel = JsonUtility.FromJson<StaticConfigModel>(s);
			// A null parse result is replaced with a fresh model, so DataModel is never left null.
			if (DataModel == null)
				DataModel = new StaticConfigModel();
		}

		public void SaveConfig()
		{
		}
	}
}
