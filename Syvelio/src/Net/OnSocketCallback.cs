/*
 * Declares a callback delegate for the Net namespace that takes no arguments and returns nothing.
 */
namespace Net
{
	public delegate void OnSocketCallback();
}
