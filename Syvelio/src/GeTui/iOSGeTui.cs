/*
 * iOS GeTui wrapper that overrides nothing, so every call is a BaseGeTui no-op.
 */
namespace GeTui
{
	internal class iOSGeTui : BaseGeTui
	{
		public iOSGeTui()
		{
		}
	}
}
