/*
 * Wraps Unity PlayerPrefs to store strings and ints. USERNAME and PASSWORD are key names for the
 * string methods.
 */
using UnityEngine;

namespace SDK.Lib
{
    public class SystemSetting
    {
        public const string USERNAME = "username";
        public const string PASSWORD = "password";
        public SystemSetting()
        {
        }

        public void setString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public string getString(string key)
        {
            // Checking HasKey first makes a key that was never stored come back as null.
            if (PlayerPrefs.HasKey(key))
            {
                return PlayerPrefs.GetString(key);
            }
            return null;
        }


		//************ 存储格式化数字，格式化归属 int ****************************
		public void SavaPlayerPrefsInt(string keyValue, int saveValue)
		{
			PlayerPrefs.SetInt (keyValue, saveValue);
		}
		
		public int GetPlayerPrefsInt(string keyValue,int defaultValue)
		{
			// PlayerPrefs returns defaultValue when the key has never been set.
			return PlayerPrefs.GetInt(keyValue,defaultValue);
		}

    }
}
