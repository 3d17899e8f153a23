/*
 * Forwards pointer presses and releases on this object to UnityEvents assigned in the inspector.
 * If the object is disabled while still pressed, the release callback fires then, so listeners
 * never stay stuck in a pressed state.
 */
using UnityEngine;
using UnityEngine.Events;

using UnityEngine.EventSystems;
public class OnPressEventTrigger : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    /// <summary>
    /// Set on pointer down and cleared on up, so OnDisable knows whether a release is still owed.
    /// </summary>
    private bool isPress = false;

    [SerializeField]
    public UnityEvent onPointerDownCallback = new UnityEvent();
    [SerializeField]
    public UnityEvent onPointerUpCallback = new UnityEvent();
    [SerializeField]
    public UnityEvent onPointerCancelCallback = new UnityEvent();

    void Update()
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPress = false;
        onPointerUpCallback.Invoke();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPress = true;
        onPointerDownCallback.Invoke();
    }

    private void OnDisable()
    {
        if (isPress && null != onPointerUpCallback)
        {
            isPress = false;
            onPointerUpCallback.Invoke();
        }
    }
}
