using System.Collections.Generic;
using UnityEngine;

namespace GG.ServiceFramework
{
    /// <summary>
    /// Completes once the ServiceCenter has loaded its services and every requested one that it hosts
    /// is Ready. The Result is those services in the order of the ids; an id the center does not host
    /// is left out, so a task for an unknown id completes with an empty array.
    /// </summary>
    public class ServiceTask : Task
    {
        private string[] mIds = null;

        public ServiceTask(params string[] pIds)
        {
            this.mIds = pIds;
        }

        protected override void OnPulse()
        {
            ServiceCenter tCenter = Object.FindObjectOfType<ServiceCenter>();
            if (tCenter == null || !tCenter.IsLoaded)
            {
                return;
            }

            List<IService> tServices = new List<IService>();
            for (int i = 0; i < this.mIds.Length; ++i)
            {
                IService tService = tCenter.FindService(this.mIds[i]);
                if (tService == null)
                {
                    continue;
                }
                if (!tCenter.IsReady(tService))
                {
                    return;
                }
                tServices.Add(tService);
            }
            this.Complete(tServices.ToArray());
        }
    }
}
