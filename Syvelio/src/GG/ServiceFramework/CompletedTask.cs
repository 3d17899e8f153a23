namespace GG.ServiceFramework
{
    /// <summary>
    /// A task that is already finished with the given result.
    /// </summary>
    public class CompletedTask : Task
    {
        public CompletedTask(object pResult)
        {
            this.Complete(pResult);
        }
    }
}
