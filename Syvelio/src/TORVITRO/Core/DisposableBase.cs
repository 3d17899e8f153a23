namespace TORVITRO.Core
{
    /// <summary>
    /// Base object of the TORVITRO services; subclasses release what they hold in Dispose.
    /// </summary>
    public class DisposableBase
    {
        public DisposableBase()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
