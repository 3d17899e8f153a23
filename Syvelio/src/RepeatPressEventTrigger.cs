/*
 * Update polls unscaled time every frame, so repeats keep running while timeScale is 0. Pointer
 * down arms the first fire, and each fire schedules the next one.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 长按连发: 按下超过 delay 秒后每 interval 秒触发一次 longPressEvent, 抬起或离开停止
/// </summary>
public class RepeatPressEventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public float delay = 0.5f;
    public float interval = 0.1f;

    public UnityEvent longPressEvent = new UnityEvent();

    private bool isPointerDown = false;
    private float nextInvokeTime;

    void Update()
    {
        if (isPointerDown && Time.unscaledTime >= nextInvokeTime)
        {
            // Scheduled from the current frame, so fires are at least interval apart. With delay
            // 0.5 and interval 0.1, they land near 0.5, 0.6 and 0.7 seconds.
            nextInvokeTime = Time.unscaledTime + interval;
            longPressEvent.Invoke();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPointerDown = true;
        nextInvokeTime = Time.unscaledTime + delay;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPointerDown = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isPointerDown = false;
    }
}
