/*
 * Holds a pool name and a pooled flag for a GameObject.
 */
using UnityEngine;

namespace DrabeNex
{
    public class PoolObject : MonoBehaviour
    {
        public string poolName;
        public bool isPooled;
    }
}
