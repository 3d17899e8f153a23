/*
 * Delegate signature for handlers that receive a sender and lock-contention event arguments.
 */
namespace ProtoBuf.Meta
{
	public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);
}
