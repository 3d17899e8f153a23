/*
 * Lets a decoder accept its settings as a raw byte array.
 */
using System.Runtime.CompilerServices;

namespace SevenZip
{
	public interface ISetDecoderProperties
	{
		void SetDecoderProperties(byte[] properties);
	}
}
