// Stand-in for uGUI's BaseEventData: the data of an event, which a handler may mark as used.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        bool m_Used;

        public BaseEventData(EventSystem eventSystem) { }

        public bool used { get { return m_Used; } }
    }
}
