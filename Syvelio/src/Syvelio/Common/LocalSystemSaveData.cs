/*
 * Routes key-value storage calls to a registered backend chosen by an integer storage type. The
 * singleton is built on first access and registers only the PlayerPrefs backend. Each method casts
 * the int to SavaOptType and looks up the backend, so a type with no backend throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Syvelio.Common
{
    public class SystemPlayerPrefs : ISaveLocalable
    {
        public const string USERNAME = "username";
        public const string PASSWORD = "password";

        private SavaOptType optType;

        public SavaOptType OptType
        {
            get { return optType; }
        }

        public void SetData(string key, string value)
        {
            // Writes stay in memory until SavaFileToLocal flushes them or the application quits.
            PlayerPrefs.SetString(key, value);
        }

        public string GetData(string key)
        {
            // Returns null for an absent key, so callers can tell it apart from a stored empty
            // string.
            if (PlayerPrefs.HasKey(key))
                return PlayerPrefs.GetString(key);
            return null;
        }

        public bool RemoveData(string key)
        {
            // Reports true whether or not the key existed.
            PlayerPrefs.DeleteKey(key);
            return true;
        }

        public void SavaFileToLocal()
        {
            PlayerPrefs.Save();
        }

        public void DeleteFileToLocal()
        {
            // Deletes every PlayerPrefs key, including the GAME_PARAM_CONTENT entry that GameParam
            // saves.
            PlayerPrefs.DeleteAll();
        }
    }

    public class LocalSystemSaveData
    {
        private static LocalSystemSaveData m_localSystemSaveData;
        public Dictionary<SavaOptType, ISaveLocalable> OptDictionary;

        public static LocalSystemSaveData Instance
        {
            get
            {
                if (m_localSystemSaveData == null)
                {
                    m_localSystemSaveData = new LocalSystemSaveData();
                    // Registration runs before the instance is returned, so the first caller
                    // already sees the PlayerPrefs backend.
                    m_localSystemSaveData.InitSaveOpt();
                }
                return m_localSystemSaveData;
            }
        }

        private void InitSaveOpt()
        {
            OptDictionary = new Dictionary<SavaOptType, ISaveLocalable>();
            OptDictionary[SavaOptType.PlayerPrefs] = new SystemPlayerPrefs();
        }

        public void SavaData(int opt, string key, string value)
        {
            OptDictionary[(SavaOptType)opt].SetData(key, value);
        }

        public string GetData(int opt, string key)
        {
            return OptDictionary[(SavaOptType)opt].GetData(key);
        }

        public bool RemoveData(int opt, string key)
        {
            return OptDictionary[(SavaOptType)opt].RemoveData(key);
        }

        public void SavaFileToLocal(int opt)
        {
            OptDictionary[(SavaOptType)opt].SavaFileToLocal();
        }


        public void DeleteFileToLocal(int opt)
        {
            OptDictionary[(SavaOptType)opt].DeleteFileToLocal();
        }

    }

}
