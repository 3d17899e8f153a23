/*
 * Builds a ClientInfoPack from the engine's device, application, screen and culture data and hands
 * it back inside a task that is already complete. The service lifecycle does nothing except report
 * readiness as soon as Run is called.
 */
using System.Globalization;
using GG.ServiceFramework;
using UnityEngine;

namespace TORVITRO.Service
{
    /// <summary>
    /// Fills a ClientInfoPack from what the engine knows of the device.
    /// </summary>
    public class ClientCollector : IClientCollector
    {
        public string Id { get { return "com.norravel.ggservice.infocollection"; } }

        public void Run(IServiceRunner pRunner)
        {
            // There is nothing to prepare, so readiness is signalled at once.
            pRunner.Ready();
        }

        public void Pulse(float pDelta) { }

        public void Terminate() { }

        public Task Collect()
        {
            ClientInfoPack tPack = new ClientInfoPack();
            tPack.DeviceMode = SystemInfo.deviceModel;
            tPack.DeviceIdentifier = SystemInfo.deviceUniqueIdentifier;
            tPack.GraphicsDeviceName = SystemInfo.graphicsDeviceName;
            tPack.OperatingSystem = SystemInfo.operatingSystem;
            tPack.SystemMemorySize = SystemInfo.systemMemorySize;
            // The reachability enum is stored by its name, not by its number.
            tPack.NetworkReachability = Application.internetReachability.ToString();
            tPack.ResolutionWidth = Screen.width;
            tPack.ResolutionHeight = Screen.height;
            // The region comes from the current culture settings and is stored as a two-letter ISO
            // code.
            tPack.Nation = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            // No carrier is known without a telephony service.
            tPack.Carrier = string.Empty;
            // The pack becomes the Result of a CompletedTask, which is what IClientCollector
            // promises to callers of Collect.
            return new CompletedTask(tPack);
        }
    }
}
