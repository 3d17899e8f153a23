// Stand-in for Unity's Resources: Load reads <Application.dataPath>/Resources/<path>.<ext> in the plain forms
// described in AssetFiles.cs (a prefab text gives a template GameObject, text files a TextAsset, art a blank
// placeholder); the same path gives the same object until UnloadAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object[]> s_Loaded = new Dictionary<string, Object[]>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            var stem = Path.GetFileName(path);
            foreach (var file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
            {
                if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                if (!string.Equals(Path.GetFileNameWithoutExtension(file), stem, StringComparison.OrdinalIgnoreCase)) continue;
                Object[] objects;
                lock (s_Loaded)
                {
                    if (!s_Loaded.TryGetValue(file, out objects) || objects.Any(o => !o))
                        s_Loaded[file] = objects = AssetFiles.LoadFile(file);
                }
                var found = AssetFiles.Pick(objects, systemTypeInstance);
                if (found != null) return found;
            }
            return null;
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest { m_Asset = Load(path, type) };
            EngineHost.Post(request.Complete);
            return request;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            lock (s_Loaded)
                foreach (var key in s_Loaded.Where(p => p.Value.Contains(assetToUnload)).Select(p => p.Key).ToArray())
                    s_Loaded.Remove(key);
        }

        // Nothing is held that the game could still reach, so there is nothing to free: the operation completes.
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            EngineHost.Post(op.Complete);
            return op;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }
}
