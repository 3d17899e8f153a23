/*
 * Names the length-prefix styles: none, base-128 varint, or fixed 32-bit in either byte order.
 */
namespace ProtoBuf
{
	public enum PrefixStyle
	{
		None,
		Base128,
		Fixed32,
		Fixed32BigEndian
	}
}
