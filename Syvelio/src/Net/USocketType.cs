/*
 * Enumerates three socket kinds, with values implicitly numbered 0 to 2.
 */
namespace Net
{
	public enum USocketType
	{
		Account,
		Fir,
		GateWay
	}
}
