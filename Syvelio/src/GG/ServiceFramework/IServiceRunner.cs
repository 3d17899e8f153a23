namespace GG.ServiceFramework
{
    /// <summary>
    /// What a service gets from its host: Ready tells the host the service may be handed out, the
    /// queries ask the host for an answer that arrives later as the Result of the returned Task.
    /// </summary>
    public interface IServiceRunner
    {
        void Ready();

        Task SimpleQuery(string pName, string pPrompt);

        Task Query(string pName, string pParameters);
    }
}
