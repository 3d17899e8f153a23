/*
 * Runs actions against services looked up by ID through a lazily created shared instance. The
 * first service a ServiceTask loads for an ID is cached, so later Run calls invoke the action at
 * once.
 */
using System;
using System.Collections.Generic;
using GG.ServiceFramework;

/// <summary>
/// Service manager.
/// </summary>
public class ServiceFactory {
	/// <summary>
	/// The instance.
	/// </summary>
	private static ServiceFactory instance = null;

	/// <summary>
	/// The service cache.
	/// </summary>
	private Dictionary<string, IService> serviceCache = new Dictionary<string, IService>();

	/// <summary>
	/// 单例
	/// </summary>
	public static ServiceFactory Instance {
		get {
			// 判断为空则实例化
			if (instance == null) {
				instance = new ServiceFactory();
			}
			return instance;
		}
	}

	/// <returns>The run.</returns>
	/// <param name="serviceID">Service I.</param>
	/// <param name="action">Action.</param>
	public Task Run(string serviceID, Func<IService, object> action) {
		if (serviceCache.ContainsKey(serviceID)) {
			IService service = serviceCache[serviceID];
			// On a cache hit the action's result is cast with as, so a result that is not a Task
			// comes back as null.
			return action.Invoke(service) as Task;
		}

		return new ServiceTask(serviceID)
			.Start()
			.Continue((task) => {
				IService[] services = task.Result as IService[];
				// A null or empty result leaves the cache unchanged and yields null, so the next
				// Run for this ID tries the load again.
				if (services == null || services.Length == 0) {
					return null;
				}
				serviceCache[serviceID] = services[0];
				return action.Invoke(services[0]);
				});
	}

	/// <summary>
	/// Only sees services Run has already cached, and returns null for any other ID without loading
	/// it.
	/// </summary>
	public IService TryGetService(string id) {
		IService ret = null;
		serviceCache.TryGetValue (id, out ret);
		return ret;
	}
}
