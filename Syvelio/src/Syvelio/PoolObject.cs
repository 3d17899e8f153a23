using UnityEngine;

namespace Syvelio
{
    //used to support poolmanager spawn and despawn.
    public class PoolObject : MonoBehaviour
    {
        //the pool Name this gameobject belongs to.
        public string poolName;
        //isPooled reflects the object state. if it is false, means this gameObject is active;true means deactive and cached in poolManager.
        public bool isPooled;
    }
}
