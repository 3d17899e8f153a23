/*
 * A single-per-object component, hidden from the Add Component menu, that carries a designer-set
 * pool name and an isPooled flag.
 */
using UnityEngine;

[DisallowMultipleComponent, AddComponentMenu("")]
public class ABS_PoolObject : MonoBehaviour
{
    //-----------------------------------------------
    // Designer
    //-----------------------------------------------
    public string poolName;

    //-----------------------------------------------
    // Developer
    //-----------------------------------------------
    public bool isPooled = false;
}
