/*
 * Lazily creates one shared instance of T on first Instance access; when T derives from
 * TSingleton<T>, creation and reset also call its OnCreateInstance and OnResetInstance hooks.
 */
namespace Syvelio.Common
{
    /// <summary>
    /// 普通单例: Instance 首次访问时创建, TryResetInstance 之后下一次访问重新创建
    /// </summary>
    public class TSingleton<T> where T : class, new()
    {
        private static T s_instance = null;

        public static T Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new T();
                    // The hooks run only when T derives from this class; any other class with a
                    // parameterless constructor still works, without hooks.
                    var singleton = s_instance as TSingleton<T>;
                    if (singleton != null)
                    {
                        singleton.OnCreateInstance();
                    }
                }
                return s_instance;
            }
        }

        public static void TryResetInstance()
        {
            if (s_instance == null)
            {
                return;
            }
            var singleton = s_instance as TSingleton<T>;
            if (singleton != null)
            {
                singleton.OnResetInstance();
            }
            // Cleared after the hook runs, so the next Instance access builds a fresh object.
            s_instance = null;
        }

        protected virtual void OnCreateInstance()
        {
        }

        protected virtual void OnResetInstance()
        {
        }
    }
}
