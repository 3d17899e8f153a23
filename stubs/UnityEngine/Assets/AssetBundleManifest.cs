// Stand-in for Unity's AssetBundleManifest: the bundle names and their direct dependencies, as listed under
// "manifest" in the platform bundle's index (see AssetFiles.cs).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, string[]> m_Dependencies;

        internal AssetBundleManifest(Dictionary<string, string[]> dependencies)
        {
            m_Dependencies = dependencies;
            name = "AssetBundleManifest";
        }

        AssetBundleManifest() { m_Dependencies = new Dictionary<string, string[]>(); }

        public string[] GetAllAssetBundles() { return m_Dependencies.Keys.ToArray(); }

        public string[] GetDirectDependencies(string assetBundleName)
        {
            string[] deps;
            return m_Dependencies.TryGetValue(assetBundleName, out deps) ? deps.ToArray() : new string[0];
        }

        public string[] GetAllDependencies(string assetBundleName)
        {
            var all = new List<string>();
            var pending = new Stack<string>(GetDirectDependencies(assetBundleName).Reverse());
            while (pending.Count > 0)
            {
                var dep = pending.Pop();
                if (dep == assetBundleName || all.Contains(dep)) continue;
                all.Add(dep);
                foreach (var d in GetDirectDependencies(dep).Reverse()) pending.Push(d);
            }
            return all.ToArray();
        }
    }
}
