/*
 * Gives PopRes objects slide-to-collect input: pointer down sets the shared clickDownOnPopUI flag,
 * and when the pointer leaves a PopRes object while that flag is still set, its Lua collect
 * callback runs. Because the flag is shared and cleared only when the touch ends, one press can
 * slide across several PopRes objects and fire each callback as it exits them. SetUIPopType
 * installs the handlers and SetSlideCollectCall supplies the callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class EntityPopUI : MonoBehaviour
{
    public enum PopType
    {
        None = 0,
        PopArmy = 1,
        PopRes = 2,
        PopFree = 3,
        PopHelp = 4,
    }

    PopType popType = PopType.None;

    UnityEngine.EventSystems.EventTrigger eventTrigger = null;
    LuaInterface.LuaFunction collectFuncall;

    public void SetUIPopType(uint type)
    {
        // The uint is cast without checks, so a value with no named member gives a PopType that
        // matches none of the cases.
        popType = (PopType)type;
        CheckAddEventTrigger();
    }
    public void SetSlideCollectCall(LuaInterface.LuaFunction fun)
    {
        collectFuncall = fun;
    }

    public void CallFunCall()
    {
        // Without a callback the exit is ignored.
        if (collectFuncall!=null)
        {
            collectFuncall.Call();
        }
    }

    void CheckAddEventTrigger()
    {
        // Runs once per object: after the first PopRes setup eventTrigger is set, so later calls
        // add nothing, and other types never get handlers.
        if (eventTrigger == null && popType == PopType.PopRes)
        {
            eventTrigger = gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
            // The new trigger's list is emptied so only the four entries below are registered.
            eventTrigger.triggers.Clear();
            UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> down = new UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData>(OnUIDown);
            UnityEngine.EventSystems.EventTrigger.Entry entryDown = new UnityEngine.EventSystems.EventTrigger.Entry();
            entryDown.eventID = UnityEngine.EventSystems.EventTriggerType.PointerDown;
            entryDown.callback.AddListener(down);
            eventTrigger.triggers.Add(entryDown);

            UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> up = new UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData>(OnUIUp);
            UnityEngine.EventSystems.EventTrigger.Entry entryUp = new UnityEngine.EventSystems.EventTrigger.Entry();
            entryUp.eventID = UnityEngine.EventSystems.EventTriggerType.PointerUp;
            entryUp.callback.AddListener(up);
            eventTrigger.triggers.Add(entryUp);

            UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> enter = new UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData>(OnUIEnter);
            UnityEngine.EventSystems.EventTrigger.Entry entryEnter = new UnityEngine.EventSystems.EventTrigger.Entry();
            entryEnter.eventID = UnityEngine.EventSystems.EventTriggerType.PointerEnter;
            entryEnter.callback.AddListener(enter);
            eventTrigger.triggers.Add(entryEnter);

            UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> exit = new UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData>(OnUIExit);
            UnityEngine.EventSystems.EventTrigger.Entry entryExit = new UnityEngine.EventSystems.EventTrigger.Entry();
            entryExit.eventID = UnityEngine.EventSystems.EventTriggerType.PointerExit;
            entryExit.callback.AddListener(exit);
            eventTrigger.triggers.Add(entryExit);
        }
    }

    public void OnUIExit(UnityEngine.EventSystems.BaseEventData data)
    {
        if (popType == PopType.PopRes)
        {
            // Exit alone does nothing; a press must have started on a PopRes object and not yet
            // been released.
            if (EntityInputAssist.Instance.clickDownOnPopUI)
            {
                CallFunCall();
            }
        }
    }
    public void OnUIEnter(UnityEngine.EventSystems.BaseEventData data)
    {
    }
    public void OnUIDown(UnityEngine.EventSystems.BaseEventData data)
    {
        EntityInputAssist.Instance.clickDownOnPopUI = true;
    }
    public void OnUIUp(UnityEngine.EventSystems.BaseEventData data)
    {
    }

    static List<EntityPopUI> waitCollectList = new List<EntityPopUI>();
}
