/*
 * Extends InputField so that a submit first hands the current text to onEndEdit listeners and then
 * raises onSend with no arguments.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 聊天输入框: 在 InputField 之上多一个发送事件, 提交(回车/发送)时触发
/// </summary>
public class MessageInputField : InputField, ISubmitHandler
{
    public UnityEvent onSend = new UnityEvent();

    public void OnSubmit(BaseEventData eventData)
    {
        onEndEdit.Invoke(text);
        onSend.Invoke();
    }
}
