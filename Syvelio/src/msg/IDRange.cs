/*
 * Declares protobuf-mapped minimum and maximum ID bounds for three categories, where each
 * ProtoEnum name and value matches its member.
 */
using ProtoBuf;

namespace msg
{
	[ProtoContract(Name="IDRange")]
	public enum IDRange
	{
		[ProtoEnum(Name="RESRANGE_MIN", Value=1)]
		RESRANGE_MIN = 1,
		[ProtoEnum(Name="RESRANGE_MAX", Value=10)]
		RESRANGE_MAX = 10,
		[ProtoEnum(Name="ITEMRANGE_MIN", Value=200000)]
		ITEMRANGE_MIN = 200000,
		[ProtoEnum(Name="ITEMRANGE_MAX", Value=209999)]
		ITEMRANGE_MAX = 209999,
		[ProtoEnum(Name="EQUIPRANGE_MIN", Value=1000000)]
		EQUIPRANGE_MIN = 1000000,
		[ProtoEnum(Name="EQUIPRANGE_MAX", Value=1999999)]
		EQUIPRANGE_MAX = 1999999
	}
}
