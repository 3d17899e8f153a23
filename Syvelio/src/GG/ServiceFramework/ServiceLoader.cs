using UnityEngine;

namespace GG.ServiceFramework
{
    /// <summary>
    /// Component that hands its services to a ServiceCenter; the center calls Load once.
    /// </summary>
    public class ServiceLoader : MonoBehaviour
    {
        public virtual IService[] Load()
        {
            return new IService[0];
        }
    }
}
