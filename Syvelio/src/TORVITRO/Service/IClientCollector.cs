using GG.ServiceFramework;

namespace TORVITRO.Service
{
    /// <summary>
    /// Collects the device's details; the Result of the task from Collect is a ClientInfoPack.
    /// </summary>
    public interface IClientCollector : IService
    {
        Task Collect();
    }
}
