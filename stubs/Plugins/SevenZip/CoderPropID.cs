// Stand-in for the LZMA SDK's SevenZip.CoderPropID (ICoder.cs), the one type of that file the vendored
// SevenZip/ interfaces name; members in the SDK's order.
namespace SevenZip
{
	public enum CoderPropID
	{
		DefaultProp = 0,
		DictionarySize,
		UsedMemorySize,
		Order,
		BlockSize,
		PosStateBits,
		LitContextBits,
		LitPosBits,
		NumFastBytes,
		MatchFinder,
		MatchFinderCycles,
		NumPasses,
		Algorithm,
		NumThreads,
		EndMarker
	}
}
