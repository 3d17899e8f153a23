/*
 * Lists the wire-encoding choices for protobuf fields, with values implicitly numbered 0 to 4.
 */
namespace ProtoBuf
{
	public enum DataFormat
	{
		Default,
		ZigZag,
		TwosComplement,
		FixedSize,
		Group
	}
}
