/*
 * Hands the service framework a fixed list of newly created service instances, in this order, on
 * every call to Load.
 */
using Syvelio.Common;
using TORVITRO.Service;

public class GameServiceLoader : GG.ServiceFramework.ServiceLoader {
	/// <summary>
	/// Load this instance.
	/// </summary>
	public override GG.ServiceFramework.IService[] Load ()
	{
        return new GG.ServiceFramework.IService[]
		{ 
			new GeoQuery(), 
			new ClientCollector(),
            new GiantPlatform(),
            new CALMENO.TalkingData.AdTracking.TalkingDataAdTracking(),
			new ClipBoard(),
			new AssetManager(),
			new Console(),
		};
    }
}
