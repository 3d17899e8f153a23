/*
 * Declares the delegate type that receives a UMessage and returns nothing.
 */
namespace Net
{
    public delegate void OnMessageCallback(UMessage message);
}
