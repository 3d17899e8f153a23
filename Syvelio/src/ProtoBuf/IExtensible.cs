/*
 * Lets a type expose its extension object, creating it on request when it is absent.
 */
namespace ProtoBuf
{
	public interface IExtensible
	{
		IExtension GetExtensionObject(bool createIfMissing);
	}
}
