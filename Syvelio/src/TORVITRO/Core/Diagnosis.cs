using UnityEngine;

namespace TORVITRO.Core
{
    /// <summary>
    /// Log output of the TORVITRO services: L for information, E for errors.
    /// </summary>
    public static class Diagnosis
    {
        public static void L(string pMessage)
        {
            Debug.Log(pMessage);
        }

        public static void E(string pMessage)
        {
            Debug.LogError(pMessage);
        }
    }
}
