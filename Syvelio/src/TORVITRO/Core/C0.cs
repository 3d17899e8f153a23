namespace TORVITRO.Core
{
    /// <summary>
    /// Base object of the TORVITRO services; subclasses release what they hold in Dispose.
    /// </summary>
    public class C0
    {
        public C0()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
