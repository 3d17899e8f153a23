/*
 * Singleton holding login credentials and phone info. Load reads the four strings from
 * PlayerPrefs, with empty defaults, and Save writes them back and flushes.
 */
using System.Text;
using UnityEngine;
using Syvelio.Common;

namespace Syvelio.Game
{
	class LoginModel : TSingleton<LoginModel>
	{
		public LoginModel()
		{
			PhoneInfo = new stPhoneInfo();
		}

		public string OpenID { get; set; }

		public string Token { get; set; }

		public string Account { get; set; }

		public string Password { get; set; }

		public stPhoneInfo PhoneInfo { get; set; }

		public void Load()
		{
			// The keys do not match the property names: OpenID is stored under USER_ID and Token
			// under USER_PWD.
			OpenID = PlayerPrefs.GetString("USER_ID", string.Empty);
			Token = PlayerPrefs.GetString("USER_PWD", string.Empty);
			Account = PlayerPrefs.GetString("USER_ACCOUNT", string.Empty);
			Password = PlayerPrefs.GetString("USER_PASSWORD", string.Empty);
		}

		public void Save()
		{
			PlayerPrefs.SetString("USER_ID", OpenID);
			PlayerPrefs.SetString("USER_PWD", Token);
			PlayerPrefs.SetString("USER_ACCOUNT", Account);
			PlayerPrefs.SetString("USER_PASSWORD", Password);
			PlayerPrefs.Save();
		}
	}
}
