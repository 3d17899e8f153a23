// Stand-in for the GCloud voice plugin's SingletonForMono<T>: one component of T, on its own GameObject that
// survives scene loads, made on first use.
using UnityEngine;

public class SingletonForMono<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_instance;

    public static T Instance
    {
        get
        {
            if (s_instance == null)
            {
                var go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                s_instance = go.AddComponent<T>();
            }
            return s_instance;
        }
    }
}
