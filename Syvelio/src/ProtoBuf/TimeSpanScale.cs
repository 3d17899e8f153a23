/*
 * Lists the units for time-span values: members 0 to 5 are implicit, and MinMax is explicitly 15.
 */
namespace ProtoBuf
{
	internal enum TimeSpanScale
	{
		Days,
		Hours,
		Minutes,
		Seconds,
		Milliseconds,
		Ticks,
		MinMax = 15
	}
}
