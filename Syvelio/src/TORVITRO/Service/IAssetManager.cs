/*
 * Service contract exposing asset loading by id as an asynchronous task.
 */
using GG.ServiceFramework;
using TORVITRO.ServiceFramework.UnityPlatform;

namespace TORVITRO.Service
{
    public interface IAssetManager : IService
    {
        Task Load(string pId);
    }
}
