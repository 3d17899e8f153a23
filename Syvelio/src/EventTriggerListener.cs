/*
 * Relays Unity EventSystem pointer, drag, scroll, select and submit callbacks on a UI object to
 * public delegate fields, passing the object along. Callers get the component through Get, which
 * adds it when it is absent, and then assign delegates. Each interface method forwards to a
 * private helper of the same name. That helper invokes its delegate only when one is assigned, so
 * unhandled events are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListener : MonoBehaviour, ISubmitHandler, IPointerClickHandler, ISelectHandler, IScrollHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void ObjectDelegate(GameObject go, GameObject draggedObject);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void VoidDelegate(GameObject go);
    /// <summary>
    /// Receives true on pointer enter and false on pointer exit.
    /// </summary>
    public BoolDelegate onEnterOrExit;
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public VoidDelegate onDragBegin;
    public VoidDelegate onDragEnd;
    public VoidDelegate onDragOut;
    public VoidDelegate onDragOver;
    /// <summary>
    /// Receives PointerEventData.delta, the pointer movement since the previous drag event.
    /// </summary>
    public VectorDelegate onDrag;
    public BoolDelegate onHover;
    /// <summary>
    /// Receives true on pointer down and false on pointer up.
    /// </summary>
    public BoolDelegate onPress;
    /// <summary>
    /// Only ISelectHandler is implemented, so this is only ever called with true.
    /// </summary>
    public BoolDelegate onSelect;
    public VoidDelegate onSubmit;
    /// <summary>
    /// Receives only the vertical part of the scroll delta, scrollDelta.y.
    /// </summary>
    public FloatDelegate onScroll;

    private void OnClick()
    {
        // Delegates stay null until a caller assigns one. Assigning with = replaces any earlier
        // handler, while += chains another.
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    private void OnDoubleClick()
    {
        if (onDoubleClick != null)
        {
            onDoubleClick(gameObject);
        }
    }

    private void OnDragBegin()
    {
        if (onDragBegin != null)
        {
            onDragBegin(gameObject);
        }
    }

    private void OnDragEnd()
    {
        if (onDragEnd != null)
        {
            onDragEnd(gameObject);
        }
    }

    private void OnDragOut()
    {
        if (onDragOut != null)
        {
            onDragOut(gameObject);
        }
    }

    private void OnDragOver()
    {
        if (onDragOver != null)
        {
            onDragOver(gameObject);
        }
    }

    /// <summary>
    /// Overload resolution keeps the names apart: this Vector2 version holds the delegate call, and
    /// the PointerEventData version below forwards to it.
    /// </summary>
    private void OnDrag(Vector2 delta)
    {
        if (onDrag != null)
        {
            onDrag(gameObject, delta);
        }
    }

    private void OnEnterOrExit(bool enOrex)
    {
        if (onEnterOrExit != null)
        {
            onEnterOrExit(gameObject, enOrex);
        }
    }

    public void OnBeginDrag(PointerEventData eventdata)
    {
        OnDragBegin();
    }

    public void OnDrag(PointerEventData eventdata)
    {
        // This picks the private Vector2 overload, so the call does not recurse.
        OnDrag(eventdata.delta);
    }

    public void OnEndDrag(PointerEventData eventdata)
    {
        OnDragEnd();
    }

    private void OnHover(bool isOver)
    {
        if (onHover != null)
        {
            onHover(gameObject, isOver);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnPress(true);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        OnEnterOrExit(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        OnEnterOrExit(false);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        OnPress(false);
    }

    public void OnPointerClick(PointerEventData eventdata)
    {
        OnClick();
    }

    private void OnPress(bool isPressed)
    {
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }

    private void OnScroll(float delta)
    {
        if (onScroll != null)
        {
            onScroll(gameObject, delta);
        }
    }

    private void OnSelect(bool selected)
    {
        if (onSelect != null)
        {
            onSelect(gameObject, selected);
        }
    }

    public void OnScroll(PointerEventData eventdata)
    {
        OnScroll(eventdata.scrollDelta.y);
    }

    public void OnSelect(BaseEventData eventdata)
    {
        OnSelect(true);
    }

    /// <summary>
    /// Repeated calls on the same object return one shared component, so handlers assigned by
    /// earlier callers stay in place unless they are overwritten.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener component = go.GetComponent<EventTriggerListener>();
        if (component == null)
        {
            component = go.AddComponent<EventTriggerListener>();
        }
        return component;
    }

    private void OnSubmit()
    {
        if (onSubmit != null)
        {
            onSubmit(gameObject);
        }
    }

    /// <summary>
    /// The event system calls this for submit input aimed at the selected object.
    /// </summary>
    public void OnSubmit(BaseEventData eventdata)
    {
        OnSubmit();
    }
}
