/*
 * Keeps one component of type T as a MonoBehaviour singleton. Instance builds a persistent
 * GameObject when none exists. The first component to run Awake claims the slot and notes whether
 * Instance created it. Reset uses that note to destroy either the whole object or just the
 * component.
 */
using UnityEngine;

namespace Syvelio.Common
{
    /// <summary>
    /// MonoBehaviour 单例: Instance 首次访问时创建挂载组件的 GameObject (不随场景销毁);
    /// 场景里已经摆放的组件在 Awake 时成为实例
    /// </summary>
    public class TSingletonMono<T> : CachedMono where T : TSingletonMono<T>
    {
        private static T s_instance = null;
        private static bool s_ownObject = false;
        private static bool s_creating = false;

        public static T Instance
        {
            get
            {
                if (s_instance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    // AddComponent runs Awake before it returns, so the flag is still set when
                    // Awake copies it into s_ownObject.
                    s_creating = true;
                    go.AddComponent<T>();
                    s_creating = false;
                }
                return s_instance;
            }
        }

        public static bool HasInstance()
        {
            return s_instance != null;
        }

        public static void TryResetInstance()
        {
            if (s_instance == null)
            {
                return;
            }
            var instance = s_instance;
            instance.OnResetInstance();
            s_instance = null;
            if (s_ownObject)
            {
                Destroy(instance.gameObject);
            }
            else
            {
                Destroy(instance);
            }
        }

        protected virtual void Awake()
        {
            // A later component of the same type is left in place but never becomes the instance.
            if (s_instance != null && s_instance != this)
            {
                return;
            }
            if (s_instance == null)
            {
                s_instance = (T)this;
                s_ownObject = s_creating;
                OnCreateInstance();
            }
        }

        protected virtual void OnCreateInstance()
        {
        }

        protected virtual void OnResetInstance()
        {
        }
    }
}
