namespace GeTui
{
	/// <summary>
	/// Event number sent by the native push side as the first field of "event|p1|p2|p3".
	/// </summary>
	public enum GeTuiEvent
	{
		RecvClientID = 0,
		Error = 1,
		RecvDeviceToken = 2,
	}
}
