/*
 * Plain record of DragWeight, DragHeight and DragSpeed, filled from Lua data by
 * PutSetHomeMove.AddBuilding.
 */
using UnityEngine;

public class DragAutoData
{
    public int DragWeight;
    public int DragHeight;
    public float DragSpeed;
}
