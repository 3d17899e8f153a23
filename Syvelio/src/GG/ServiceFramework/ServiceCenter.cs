using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GG.ServiceFramework
{
    /// <summary>
    /// Hosts the services its Loaders hand out: on Start it loads them all once and runs each with its
    /// own runner, then every frame it pulses them and the pending tasks (which completes ServiceTasks
    /// whose services are Ready); when destroyed it terminates them and drops the pending tasks.
    /// Static and ServiceFolder are kept as the host sets them; the services come from the Loaders.
    /// </summary>
    public class ServiceCenter : MonoBehaviour
    {
        public bool Static = false;
        public string ServiceFolder = "";
        public ServiceLoader[] Loaders = null;

        private List<IService> mServices = new List<IService>();
        private Dictionary<string, IService> mServiceMap = new Dictionary<string, IService>();
        private HashSet<IService> mReadyServices = new HashSet<IService>();
        private bool mLoaded = false;

        internal bool IsLoaded
        {
            get { return this.mLoaded; }
        }

        internal IService FindService(string pId)
        {
            IService tService = null;
            this.mServiceMap.TryGetValue(pId, out tService);
            return tService;
        }

        internal bool IsReady(IService pService)
        {
            return this.mReadyServices.Contains(pService);
        }

        internal void SetReady(IService pService)
        {
            this.mReadyServices.Add(pService);
        }

        /// <summary>
        /// Answers a geo query: the Result is the region (ISO country code) the device is set to.
        /// </summary>
        internal Task Query(string pName, string pParameters)
        {
            Debug.Log("ServiceCenter query " + pName + ": " + pParameters);
            return new CompletedTask(RegionInfo.CurrentRegion.TwoLetterISORegionName);
        }

        void Start()
        {
            if (this.Loaders != null)
            {
                for (int i = 0; i < this.Loaders.Length; ++i)
                {
                    IService[] tServices = this.Loaders[i].Load();
                    for (int j = 0; j < tServices.Length; ++j)
                    {
                        this.mServices.Add(tServices[j]);
                        this.mServiceMap[tServices[j].Id] = tServices[j];
                    }
                }
            }
            this.mLoaded = true;

            // One service failing to start does not keep the others from running.
            for (int i = 0; i < this.mServices.Count; ++i)
            {
                try
                {
                    this.mServices[i].Run(new ServiceRunner(this, this.mServices[i]));
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        void Update()
        {
            for (int i = 0; i < this.mServices.Count; ++i)
            {
                this.mServices[i].Pulse(Time.deltaTime);
            }
            Task.PulseAll();
        }

        void OnDestroy()
        {
            for (int i = 0; i < this.mServices.Count; ++i)
            {
                this.mServices[i].Terminate();
            }
            // Nothing pulses the pending tasks any more.
            Task.DropAll();
        }
    }
}
