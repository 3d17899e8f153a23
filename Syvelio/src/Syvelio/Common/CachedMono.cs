/*
 * Base behaviour that looks up its GameObject and Transform once and returns the stored references
 * after that. Unity's null comparison also treats a destroyed object as null, so a destroyed
 * reference is looked up again.
 */
using UnityEngine;

namespace Syvelio.Common
{
    public class CachedMono : MonoBehaviour
    {
        private GameObject cachedGameObject = null;
        private Transform cachedTransform = null;

        public GameObject CachedGameObject
        {
            get
            {
                if (cachedGameObject == null)
                {
                    cachedGameObject = this.gameObject;
                }
                return cachedGameObject;
            }
        }

        public Transform CachedTransform
        {
            get
            {
                if (cachedTransform == null)
                {
                    cachedTransform = this.transform;
                }
                return cachedTransform;
            }
        }
    }

}
