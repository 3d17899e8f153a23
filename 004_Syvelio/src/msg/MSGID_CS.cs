using ProtoBuf;

namespace msg
{
	/// <summary>
	/// 客户端发往场景服务器的消息号 (与 Net.CommandID 同值)
	/// </summary>
	[ProtoContract(Name="MSGID_CS")]
	public enum MSGID_CS
	{
		[ProtoEnum(Name="MSGID_WATCHPOINT_REFRESH_CS", Value=2281)]
		MSGID_WATCHPOINT_REFRESH_CS = 2281
	}
}
