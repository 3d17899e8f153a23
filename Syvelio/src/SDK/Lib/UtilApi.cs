/*
 * Static helpers that find a child by path under a given object and switch an object's active
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SDK.Lib
{
    public class UtilApi
    {
        public UtilApi()
        {
        }


        public static GameObject TransFindChildByPObjAndPath(GameObject pObject, string path)
        {
            Transform go = null;

            // Transform.Find takes slash-separated paths through descendants and returns null when
            // nothing matches.
            go = pObject.transform.Find(path);

            if (null != go)    return go.gameObject;
            else return null;
        }

        public static void SetActive(GameObject target, bool bshow)
        {
            target.SetActive(bshow);
        }
    }
}
