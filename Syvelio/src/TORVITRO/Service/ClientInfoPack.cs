/*
 * Holds a snapshot of client device and environment details as plain settable properties with no
 * logic of their own; the Lua wrapper reads these fields one at a time.
 */
using System;
using GG.ServiceFramework;

namespace TORVITRO.Service
{
	/// <summary>
	/// Until assigned, the properties keep their C# defaults: null for strings, 0 for ints and
	/// false for bools.
	/// </summary>
	public class ClientInfoPack
	{
		public string DeviceMode { get; set; }
		public string DeviceName { get; set; }
		public string DeviceIdentifier { get; set; }
		public int GraphicsDeviceId { get; set; }
		public string GraphicsDeviceName { get; set; }
		public int GraphicsDeviceType { get; set; }
		public string GraphicsDeviceVendor { get; set; }
		public string GraphicsDeviceVersion { get; set; }
		public int GraphicsMemorySize { get; set; }
		public string OperatingSystem { get; set; }
		public int ProcessorCount { get; set; }
		public int ProcessorFrequency { get; set; }
		public string ProcessorType { get; set; }
		public bool DoesSupportGyroscope { get; set; }
		public bool DoesSupportLocationService { get; set; }
		public int SystemMemorySize { get; set; }
		public string NetworkReachability { get; set; }
		public int ResolutionWidth { get; set; }
		public int ResolutionHeight { get; set; }
		public int ResolutionRefreshRate { get; set; }
		public string Nation { get; set; }
		public string Carrier { get; set; }
	}
}
