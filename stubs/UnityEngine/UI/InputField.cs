// Stand-in for uGUI's InputField: keeps the text; setting a different text fires onValueChanged.
// There is no keyboard, so onEndEdit fires only when a caller invokes it.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] protected string m_Text = string.Empty;

        readonly SubmitEvent m_OnEndEdit = new SubmitEvent();
        readonly OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } }

        public string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == value) return;
                m_Text = (value ?? "").Replace("\0", string.Empty);
                m_OnValueChanged.Invoke(m_Text);
            }
        }
    }
}
