/*
 * Runs a query service as a coroutine-style routine that Pulse steps forward, and forwards queries
 * to the runner given to Run. Run stores the runner and creates the routine's enumerator. Each
 * Pulse first waits on any pending inner task, then advances the routine until it yields something
 * to wait on or ends. Each query is tagged with a name built from the service Id and a counter
 * shared by all instances.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using GG.ServiceFramework;
using UnityEngine;

namespace TORVITRO.Service
{
	public class GeoQuery : IService
	{
		/// <summary>
		/// Shared by all GeoQuery instances and pre-incremented, so the first query from any
		/// instance is named Query_GEOQUERY_1 and the next one Query_GEOQUERY_2. As a uint it wraps
		/// to 0 after its maximum value.
		/// </summary>
		static uint  newId = 0;

		public string Id { get { return id; } }

		public void Run(IServiceRunner sr)
		{
			this.serviceRunner = sr;
			// Calling Routine() only creates the iterator and runs none of its body, so
			// serviceRunner.Ready() happens on the first Pulse, not here.
			Logic = Routine();
			bRunning = true;
		}

		public void Pulse(float dt)
		{
			if (!bRunning || Logic == null) return;
			if (paused != null)
			{
				InnerTaskResult result = paused.Update();
				switch (result.state)
				{
				case RoutineState.Running:
					return;
				case RoutineState.Success:
				case RoutineState.Failure:
				case RoutineState.Aborted:
				default:
					paused.Terminate();
					// A finished task can pass on a follow-up routine or task in its handle. That
					// follow-up becomes the new pending wait, and the outer routine stays blocked
					// until it also ends.
					if (result.handle is KeyValuePair<string, IEnumerator>)
					{
						KeyValuePair<string, IEnumerator> routinePair = (KeyValuePair<string, IEnumerator>)result.handle;
						if (null != routinePair.Value)
							paused = new InnerTask(routinePair.Value);
						else
							paused = null;
					}
					else if (result.handle is KeyValuePair<string, Task>)
					{
						KeyValuePair<string, Task> taskPair = (KeyValuePair<string, Task>)result.handle;
						if (null != taskPair.Value)
							paused = new InnerTask(taskPair.Value);
						else
							paused = null;
					}
					else paused = null;
					break;
				}
			}
			// Yielded values other than WaitForSeconds, IEnumerator or Task are skipped, and the
			// routine is advanced again within the same Pulse.
			while (bRunning && paused == null && Logic.MoveNext())
			{
				if (Logic.Current is WaitForSeconds)
				{
					WaitForSeconds wait = (WaitForSeconds)Logic.Current;
					paused = new InnerTask(wait.NSeconds);
					return;
				}
				else if (Logic.Current is IEnumerator)
				{
					IEnumerator e = (IEnumerator)Logic.Current;
					paused = new InnerTask(e);
					return;
				}
				else if (Logic.Current is Task)
				{
					Task t = (Task)Logic.Current;
					paused = new InnerTask(t);
					return;
				}
			}
			// A follow-up wait is still pending: the routine resumes once it finishes.
			if (paused != null) return;
			// Reached when the routine is exhausted: the query is marked finished.
			Logic = null;
			bRunning = false;
			return;
		}

		/// <summary>
		/// Stops only the pending inner task; bRunning and Logic are left unchanged.
		/// </summary>
		public void Terminate() { if (paused != null) paused.Terminate(); }

		/// <summary>
		/// The service's own routine: the service is ready once it runs; the queries are answered
		/// by the runner.
		/// </summary>
		IEnumerator Routine()
		{
			serviceRunner.Ready();
			yield break;
		}

		public Task SimpleQuery(string prompt)
		{
			// Requires Run first, because serviceRunner is still null before it.
			return serviceRunner.SimpleQuery(string.Format("Query_{0}_{1}", Id, ++newId), prompt);
		}

		public Task Query(string parameters)
		{
			return serviceRunner.Query(string.Format("Query_{0}_{1}", Id, ++newId), parameters);
		}
		IServiceRunner serviceRunner = null;
		bool bRunning = false;
		string id = "GEOQUERY";
		IEnumerator Logic = null;
		InnerTask paused = null;
	}
}
