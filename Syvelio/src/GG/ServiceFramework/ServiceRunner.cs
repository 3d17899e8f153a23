namespace GG.ServiceFramework
{
    /// <summary>
    /// The runner one service is given: it speaks for that service to its ServiceCenter.
    /// </summary>
    internal class ServiceRunner : IServiceRunner
    {
        private ServiceCenter mCenter = null;
        private IService mService = null;

        public ServiceRunner(ServiceCenter pCenter, IService pService)
        {
            this.mCenter = pCenter;
            this.mService = pService;
        }

        public void Ready()
        {
            this.mCenter.SetReady(this.mService);
        }

        public Task SimpleQuery(string pName, string pPrompt)
        {
            return this.mCenter.Query(pName, pPrompt);
        }

        public Task Query(string pName, string pParameters)
        {
            return this.mCenter.Query(pName, pParameters);
        }
    }
}
