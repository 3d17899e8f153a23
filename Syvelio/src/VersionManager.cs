/*
 * Wraps a shared Version object reached through a singleton accessor and raises OnVersionChanged
 * only when the current version string actually changes. Flush writes the version text as UTF-8 to
 * version.txt under the persistent data path, and CompareVersion parses two strings into Versions
 * and compares them.
 */
using UnityEngine;
using System;
using Version = Syvelio.Util.Version;

public class VersionManager
{
    public delegate void VersionChangedDelegate(string newVersion);
    public event VersionChangedDelegate OnVersionChanged;

    private static VersionManager _instance;

    public VersionManager() { }

    static VersionManager() {}

    public static VersionManager Instance
    {
        get
        {
            return Syvelio.Common.TSingleton<VersionManager>.Instance;
        }
    }

    public Version version = new Version("0.0.0");

    public string curVersion
    {
        get
        {
            return version.curVersion;
        }
        set
        {
            if (version.curVersion != value)
            {
                version.curVersion = value;
                // Handlers run after the new value is stored, so they read the updated version.
                if (OnVersionChanged != null) OnVersionChanged(value);
            }
        }
    }

    public Version CurrentVersion
    {
        get { return version; }
    }

    public string CurrentVersionString
    {
        get { return curVersion; }
        set { curVersion = value; }
    }

    public float getVersionNum()
    {
        return version.ToNumber();
    }

    public void Flush()
    {
        // Each call overwrites any existing file with the full version string.
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/version.txt", System.Text.UTF8Encoding.UTF8.GetBytes(version.ToString()));
    }

    public static Version.VersionState CompareVersion(string a, string b)
    {
        var v1 = new Version(a);
        var v2 = new Version(b);
        return v1.CompareWith(v2);
    }
}
