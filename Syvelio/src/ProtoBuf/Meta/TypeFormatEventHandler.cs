/*
 * Delegate signature for handlers that receive a sender and type-format event arguments.
 */
namespace ProtoBuf.Meta
{
	public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);
}
