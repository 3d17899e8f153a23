// Stand-in for Unity's AssetBundle and its load requests: a bundle is a plain JSON index of its assets (format
// in AssetFiles.cs). Assets are made on first load and kept until Unload; a bundle file already loaded cannot
// be loaded again until unloaded, as in Unity. Async loads do the work at once and complete next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly Dictionary<string, AssetBundle> s_LoadedFiles = new Dictionary<string, AssetBundle>(StringComparer.Ordinal);
        static readonly List<AssetBundle> s_All = new List<AssetBundle>();

        readonly JsonDocument m_Index;
        readonly string m_BaseDir;
        readonly string m_File;
        readonly List<KeyValuePair<string, JsonElement>> m_Entries = new List<KeyValuePair<string, JsonElement>>();
        readonly Dictionary<string, Object[]> m_Loaded = new Dictionary<string, Object[]>();
        readonly string[] m_Scenes;
        readonly AssetBundleManifest m_Manifest;

        AssetBundle(JsonDocument index, string file)
        {
            m_Index = index;
            m_File = file;
            m_BaseDir = file == null ? null : Path.GetDirectoryName(file);
            name = file == null ? "" : Path.GetFileName(file);
            var root = index.RootElement;
            if (root.TryGetProperty("assets", out var assets))
                foreach (var p in assets.EnumerateObject()) m_Entries.Add(new KeyValuePair<string, JsonElement>(p.Name, p.Value));
            m_Scenes = root.TryGetProperty("scenes", out var scenes) ? scenes.EnumerateArray().Select(s => s.GetString()).ToArray() : new string[0];
            if (root.TryGetProperty("manifest", out var manifest))
                m_Manifest = new AssetBundleManifest(manifest.EnumerateObject().ToDictionary(p => p.Name, p => p.Value.EnumerateArray().Select(d => d.GetString()).ToArray()));
        }

        // ---- loading bundles ----

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            var full = Path.GetFullPath(path);
            lock (s_LoadedFiles)
            {
                if (s_LoadedFiles.ContainsKey(full))
                {
                    Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                    return null;
                }
                var bundle = Parse(File.ReadAllBytes(full), full);
                if (bundle != null) s_LoadedFiles[full] = bundle;
                return bundle;
            }
        }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            // Bundles read from memory are not checked against loaded ones, so the same bytes can
            // load twice; Unity refuses a second bundle with the same contents.
            return Parse(binary, null);
        }

        // The bundle that WWW hands out: read from its file where the URL named one, so files beside it are found.
        internal static AssetBundle FromDownload(byte[] bytes, string localFile)
        {
            return localFile != null ? LoadFromFile(localFile) : LoadFromMemory(bytes);
        }

        static AssetBundle Parse(byte[] bytes, string file)
        {
            try
            {
                var bundle = new AssetBundle(JsonDocument.Parse(bytes, AssetFiles.JsonOptions), file);
                lock (s_LoadedFiles) s_All.Add(bundle);
                return bundle;
            }
            catch (JsonException)
            {
                Debug.LogError("Failed to decompress data for the AssetBundle '" + (file ?? "Memory") + "'.");
                return null;
            }
        }

        static T Completing<T>(T op) where T : AsyncOperation
        {
            EngineHost.Post(op.Complete);
            return op;
        }

        // ---- contents ----

        public string[] GetAllAssetNames() { return Keys().Select(k => k.ToLowerInvariant()).ToArray(); }
        public bool Contains(string name) { return Entry(name) != null; }

        IEnumerable<string> Keys()
        {
            if (m_Manifest != null) yield return "AssetBundleManifest";
            foreach (var e in m_Entries) yield return e.Key;
        }

        string Entry(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("The input asset name cannot be null or empty.");
            if (m_Manifest != null && string.Equals(name, "AssetBundleManifest", StringComparison.OrdinalIgnoreCase)) return "AssetBundleManifest";
            foreach (var e in m_Entries)
            {
                var key = e.Key;
                if (string.Equals(key, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileName(key), name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileNameWithoutExtension(key), name, StringComparison.OrdinalIgnoreCase))
                    return key;
            }
            return null;
        }

        Object[] Objects(string key)
        {
            if (key == "AssetBundleManifest") return new Object[] { m_Manifest };
            lock (m_Loaded)
            {
                if (m_Loaded.TryGetValue(key, out var objects)) return objects;
                var entry = m_Entries.First(e => e.Key == key).Value;
                objects = AssetFiles.Load(key, entry, m_BaseDir);
                m_Loaded[key] = objects;
                return objects;
            }
        }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public Object LoadAsset(string name, Type type)
        {
            var key = Entry(name);
            return key == null ? null : AssetFiles.Pick(Objects(key), type);
        }

        public Object[] LoadAssetWithSubAssets(string name) { return LoadAssetWithSubAssets(name, typeof(Object)); }
        public Object[] LoadAssetWithSubAssets(string name, Type type)
        {
            var key = Entry(name);
            return key == null ? new Object[0] : Objects(key).Where(type.IsInstanceOfType).ToArray();
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            var asset = LoadAsset(name, type);
            return Completing(new AssetBundleRequest { m_All = asset == null ? new Object[0] : new[] { asset } });
        }

        public AssetBundleRequest LoadAssetWithSubAssetsAsync(string name, Type type)
        {
            return Completing(new AssetBundleRequest { m_All = LoadAssetWithSubAssets(name, type) });
        }

        // Every bundle still loaded (for a fresh start between runs).
        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            AssetBundle[] all;
            lock (s_LoadedFiles) all = s_All.ToArray();
            foreach (var b in all) b.Unload(unloadAllObjects);
        }

        // With unloadAllLoadedObjects the assets made from this bundle are destroyed too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            lock (s_LoadedFiles)
            {
                s_All.Remove(this);
                if (m_File != null && s_LoadedFiles.TryGetValue(m_File, out var b) && ReferenceEquals(b, this)) s_LoadedFiles.Remove(m_File);
            }
            if (unloadAllLoadedObjects)
                lock (m_Loaded)
                    foreach (var o in m_Loaded.Values.SelectMany(x => x)) DestroyImmediate(o);
            lock (m_Loaded) m_Loaded.Clear();
            DestroyNow();
        }
    }

    /// <summary>
    /// It has no assetBundle property here, unlike Unity's, which gives the bundle that was loaded.
    /// </summary>
    public class AssetBundleCreateRequest : AsyncOperation
    {
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object[] m_All;
        public Object asset { get { return m_All.Length > 0 ? m_All[0] : null; } }
        public Object[] allAssets { get { return m_All; } }
    }
}
