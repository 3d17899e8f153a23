/*
 * Adapts a load operation to IEnumerator so a coroutine can yield it: each step runs Update once
 * and keeps going until IsDone. Current is null, so the coroutine waits one frame per step.
 */
using System.Collections;
using UnityEngine;

namespace Syvelio.Res
{
    /// <summary>
    /// 资源加载操作: 可作为协程 yield (StartCoroutine(request)), 每帧推进 Update 直到 IsDone
    /// </summary>
    public abstract class AssetBundleLoadAssetOperation : IEnumerator
    {
        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            Update();
            return !IsDone();
        }

        public void Reset()
        {
        }

        public abstract bool Update();

        public abstract bool IsDone();

        public abstract T GetAsset<T>() where T : UnityEngine.Object;

        public abstract T[] GetAllAsset<T>() where T : UnityEngine.Object;
    }
}
