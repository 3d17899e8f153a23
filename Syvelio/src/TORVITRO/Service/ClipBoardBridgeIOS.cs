/*
 * Adds nothing, so iOS gets the base bridge's empty Paste and no-op Copy.
 */
namespace TORVITRO.Service
{
    public class ClipBoardBridgeIOS : ClipBoardBridge
    {
    }
}
