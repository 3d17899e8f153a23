/// <summary>
/// 声音播放结束的回调（AudioManager.PlayVoice, MarchSound）
/// </summary>
public delegate void EventCallBack();
