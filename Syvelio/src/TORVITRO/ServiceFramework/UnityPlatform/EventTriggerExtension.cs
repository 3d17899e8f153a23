using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace TORVITRO.ServiceFramework.UnityPlatform
{
    /// <summary>
    /// Adds a callback for one event type to an EventTrigger.
    /// </summary>
    public static class EventTriggerExtension
    {
        public static void Add(this EventTrigger pTrigger, EventTriggerType pType, UnityAction<BaseEventData> pCallback)
        {
            EventTrigger.Entry tEntry = new EventTrigger.Entry();
            tEntry.eventID = pType;
            tEntry.callback.AddListener(pCallback);
            pTrigger.triggers.Add(tEntry);
        }
    }
}
