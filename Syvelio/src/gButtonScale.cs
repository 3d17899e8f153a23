/*
 * Scales the object to down while a pointer is held on it and back to enter on release, each tween
 * starting from the current scale, so a release mid-press reverses from wherever the scale has got
 * to.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 按钮按下缩放: 按下时在 duration 秒内缩放到 down, 抬起时回到 enter
/// </summary>
public class gButtonScale : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float duration = 0.2f;
    public Vector3 enter = Vector3.one;
    public Vector3 down = new Vector3(1.1f, 1.1f, 1.1f);

    public void OnPointerDown(PointerEventData eventData)
    {
        uTweenScale.Begin(gameObject, transform.localScale, down, duration, 0);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        uTweenScale.Begin(gameObject, transform.localScale, enter, duration, 0);
    }
}
