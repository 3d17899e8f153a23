/*
 * Pools Worker objects and attaches them to buildings. Init must run first, because it creates the
 * lists and a holder object under the scene's HomeScene object. ShowWorker with true gives a
 * building two workers unless its slot is already marked as shown. ShowWorker with false resets
 * every worker attached to that building, moves it back under the holder and hides it. dicBuilding
 * records the last shown flag for each slot, and ResetAllWorker clears it while returning every
 * worker.
 */
using UnityEngine;
using System.Collections.Generic;
using Syvelio.Home;

public class WorkerManager
{
    private static WorkerManager instance = null;
    public static WorkerManager Instance
    {
        get
        {
            if (instance == null)
                instance = new WorkerManager();
            return instance;
        }
    }

    protected GameObject rootObj;
    protected List<Worker> cachedWorker;
    protected Dictionary<int, bool> dicBuilding;

    public void Init()
    {
        // Unity treats a destroyed object as false, so once the holder is gone a call creates new
        // lists and a new holder.
        if (rootObj)
            return;

        cachedWorker = new List<Worker>();
        dicBuilding = new Dictionary<int, bool>();
        GameObject homeSceneObj = GameObject.Find("HomeScene");
        rootObj = new GameObject("workerCache");
        rootObj.transform.parent = homeSceneObj.transform;
    }

    public void ShowWorker(BuildingEntity building, bool isShow)
    {
        if (isShow)
        {
            bool isExisted;
            // A slot not yet in the dictionary reads as false.
            dicBuilding.TryGetValue(building.SlotID, out isExisted);
            if (isExisted)
                return;

            for (int i = 0; i < 2; i++)
            {
                Worker worker = GetWorker();
                worker.AddToBuilding(building);
            }
        }
        else
        {
            int count = cachedWorker.Count;
            Worker worker;
            for (int i = 0; i < count; ++i)
            {
                worker = cachedWorker[i];
                if (worker.buildingAttached == building)
                {
                    worker.ResetData();
                    worker.transform.SetParent(rootObj.transform, false);
                    worker.gameObject.SetActive(false);
                }
            }
        }

        if (dicBuilding.ContainsKey(building.SlotID))
            dicBuilding[building.SlotID] = isShow;
        else
            dicBuilding.Add(building.SlotID, isShow);
    }

    public void ResetAllWorker()
    {
        dicBuilding.Clear();
        int count = cachedWorker.Count;
        Worker worker;
        for (int i = 0; i < count; ++i)
        {
            worker = cachedWorker[i];
            worker.ResetData();
            worker.transform.SetParent(rootObj.transform, false);
            worker.gameObject.SetActive(false);
        }
    }

    private Worker GetWorker()
    {
        Worker workerScript;
        int count = cachedWorker.Count;
        for (int i = 0; i < count; ++i)
        {
            Worker worker = cachedWorker[i];
            // A worker with no building, or whose building object was destroyed, is free to reuse.
            if (!worker.buildingAttached)
                return worker;
        }
        // Reaching four workers only logs a message; a new worker is still created.
        if (count == 4)
        {
            Debug.logger.Log("-----------------------------------create worker error!");
        }
        // A new worker is not parented here; AddToBuilding places it.
        GameObject workerPrefab = ResourceManager.Instance.loadGameObject("Effect/Mesh/FX_Worker/Worker");
        workerPrefab.transform.localScale = new Vector3(1, 1, 1);
        workerScript = workerPrefab.GetComponent<Worker>();

        if (!workerScript)
            workerScript = workerPrefab.AddComponent<Worker>(); ;
        cachedWorker.Add(workerScript);
        return workerScript;
    }
}
