/*
 * Tracks whether a dragged cell overlaps other colliders and switches between a normal and an
 * unavailable visual. Trigger enter and exit events count overlapping objects by instance ID.
 * Objects named groundLayer and objects tagged BigIsland are not counted, and BigIsland contact
 * sets whether the cell is over the island. CheckTrigger derives IsTrigger and raises
 * OnTriggerChange, and UpdateTrigger applies the visuals. Trigger events are ignored while
 * IsInSelf is false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class SuperPitCellCollider : MonoBehaviour
{
    public GameObject ObjNoraml;
    public GameObject ObjUnable;

    public Action OnTriggerChange;

    public bool IsTrigger;

    private bool IsInIsland;
    private bool IsInSelf;

    /// <summary>
    /// Holds instance IDs of overlapping transforms. A list keeps repeated entries, and Remove
    /// drops only one of them.
    /// </summary>
    private List<int> triggerIds = new List<int>();

    public void ClearTrigger()
    {
        triggerIds.Clear();
    }

    private void OnTriggerEnter(Collider col)
    {
        if (!IsInSelf)
        {
            return;
        }

        // Island contact updates the state at once. The return below keeps the island out of
        // triggerIds.
        if (col.gameObject.tag == "BigIsland")
        {
            IsInIsland = true;
            CheckTrigger();
            UpdateTrigger();
        }

        if (col.gameObject.name == "groundLayer" || col.gameObject.tag == "BigIsland")
        {
            return;
        }

        triggerIds.Add(col.transform.GetInstanceID());

        CheckTrigger();

        UpdateTrigger();
    }

    private void OnTriggerExit(Collider col)
    {
        if (!IsInSelf)
        {
            return;
        }

        if (col.gameObject.tag == "BigIsland")
        {
            IsInIsland = false;
            CheckTrigger();
            UpdateTrigger();
        }

        if (col.gameObject.name == "groundLayer" || col.gameObject.tag == "BigIsland")
        {
            return;
        }

        triggerIds.Remove(col.transform.GetInstanceID());

        CheckTrigger();

        UpdateTrigger();
    }

    public void DragChangeState(bool isInSelf)
    {
        // When isInSelf is false, CheckTrigger sets the unavailable visual here. Otherwise the
        // visuals change on the next trigger event.
        IsInSelf = isInSelf;

        CheckTrigger();
    }

    private void CheckTrigger()
    {
        if (IsInSelf)
        {
            // Over the island, IsTrigger is true only while something overlaps, and the event
            // fires only when that value changes. Off the island, IsTrigger becomes true and the
            // event fires once.
            if (IsInIsland)
            {
                bool newState = triggerIds.Count > 0;

                bool changed = false;

                if (newState != IsTrigger)
                {
                    changed = true;
                }

                IsTrigger = newState;

                if (changed)
                {
                    if (OnTriggerChange != null)
                    {
                        OnTriggerChange();
                    }
                }
            }
            else
            {
                if (IsTrigger)
                {
                }
                else
                {
                    IsTrigger = true;
                    if (OnTriggerChange != null)
                    {
                        OnTriggerChange();
                    }
                }
            }
        }
        else
        {
            // Outside a drag the cell is forced unavailable, and the event fires on every call,
            // even when IsTrigger was already true.
            IsTrigger = true;
            ObjNoraml.SetActive(false);
            ObjUnable.SetActive(true);

            if (OnTriggerChange != null)
            {
                OnTriggerChange();
            }
        }
    }

    private void UpdateTrigger()
    {
        if (IsInSelf)
        {
            ObjNoraml.SetActive(!IsTrigger);
            ObjUnable.SetActive(IsTrigger);
        }
        else
        {
            ObjNoraml.SetActive(false);
            ObjUnable.SetActive(true);
        }
    }
}
