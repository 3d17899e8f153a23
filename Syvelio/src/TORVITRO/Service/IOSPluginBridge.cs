/*
 * iOS platform bridge that adds nothing to PluginBridge, so every call uses the base members.
 */
using UnityEngine;

namespace TORVITRO.Service
{
    internal class IOSPluginBridge : PluginBridge
    {
        public IOSPluginBridge()
        {
        }
    }
}
