// Stand-in for uGUI's ToggleGroup: the enabled toggles that name it; at most one of them is on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;

        // Filled at run time by the toggles as they are enabled; a clone starts empty.
        readonly List<Toggle> m_Toggles = new List<Toggle>();

        internal bool allowSwitchOff { get { return m_AllowSwitchOff; } }

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (var t in m_Toggles.ToArray())
                if (t != toggle) t.isOn = false;
        }

        internal void RegisterToggle(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle);
        }

        internal void UnregisterToggle(Toggle toggle) { m_Toggles.Remove(toggle); }

        internal bool AnyTogglesOn() { return m_Toggles.Any(t => t.isOn); }
    }
}
