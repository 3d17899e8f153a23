/*
 * Animates a worker figure around a building's marker points. AddToBuilding puts it on a random
 * marker under the building's marker root and starts it either working or moving. Update then
 * alternates between the two states. Moving walks toward a target marker until it is within 0.1
 * units, then snaps onto it and switches to working. Working counts down a random time and then
 * picks a new target. ResetData sets the state to 0, which Update ignores, and clears the building
 * link that WorkerManager checks to find free workers.
 */
using Syvelio.Home;
using UnityEngine;
using System.Collections;

public class Worker : MonoBehaviour
{
    protected int StateIdle = 1;
    protected int StateMoving = 2;
    protected int StateWorking = 3;
    protected int StateRest = 4;

    protected ArrayList posArr;
    protected Animator animator;
    protected Vector3 posCenter;
    protected float timeWorking;
    public BuildingEntity buildingAttached { get; private set; }
    protected int targetIndexMoving;
    protected int curState;
    protected int curIndex;

    public void ResetData()
    {
        curState = 0;
        curIndex = 0;
        targetIndexMoving = 0;
        buildingAttached = null;
    }

    public void AddToBuilding(BuildingEntity building)
    {
        gameObject.SetActive(true);
        posArr = building.listPos;
        // Random.Range with ints excludes the maximum, so with five markers the starting index is
        // 1 to 4 and never 0.
        int posIndex = UnityEngine.Random.Range(1, posArr.Count);
        curIndex = posIndex;
        GameObject targetItem = posArr[posIndex] as GameObject;
        transform.localRotation = Quaternion.Euler(Vector3.zero);
        transform.localPosition = targetItem.transform.localPosition;
        // The marker's local offset is copied before parenting with worldPositionStays false, so
        // the worker lands on that marker inside the same root.
        transform.SetParent(targetItem.transform.parent, false);
        animator = transform.GetComponent<Animator>();
        posCenter = targetItem.transform.parent.position;
        // Range(1, 10) gives 1 to 9, so the values 6 to 9, four in nine, start the worker in the
        // working state.
        if (UnityEngine.Random.Range(1, 10) > 5)
            TransferToState(StateWorking);
        else
            TransferToState(StateMoving);
        buildingAttached = building;
    }

    protected void TransferToState(int tarState)
    {
        if (tarState == StateMoving)
        {
            // This gives 0 to Count - 2, which is 0 to 3 for five markers. If it equals curIndex,
            // it moves two places on with wraparound: curIndex 3 becomes 0, and curIndex 2 becomes
            // 4.
            targetIndexMoving = UnityEngine.Random.Range(1, posArr.Count) - 1;
            if (targetIndexMoving == curIndex)
            {
                targetIndexMoving = (curIndex + 2) % posArr.Count;
            }

            GameObject targetItem = posArr[targetIndexMoving] as GameObject;
            transform.LookAt(targetItem.transform.position);
            animator.Play("run");
        }
        else if (tarState == StateWorking)
        {
            // Integer overload, so the time is 2 or 3 seconds.
            timeWorking = UnityEngine.Random.Range(2, 4);
            transform.LookAt(posCenter);
            animator.Play("weixiu");

        }
        curState = tarState;
    }

    void Update()
    {
        if (curState == StateMoving)
        {
            GameObject targetItem = posArr[targetIndexMoving] as GameObject;
            if ((targetItem.transform.position - transform.position).magnitude < 0.1f)
            {
                transform.position = targetItem.transform.position;
                TransferToState(StateWorking);
            }
            else
            {
                // Moves at 20 units per second in world space.
                transform.position = Vector3.MoveTowards(transform.position, targetItem.transform.position, 20 * Time.deltaTime);
            }

        }
        else if (curState == StateWorking)
        {
            timeWorking -= Time.deltaTime;
            if (timeWorking <= 0)
                TransferToState(StateMoving);
        }

    }
}
