/*
 * Applies a sorting order once, on Start, in edit mode as well. For UI it forces an overriding
 * Canvas sortingOrder, adding a Canvas if one is missing. Otherwise it sets sortingOrder on this
 * object's renderers or, with includeChildren, on those of its descendants.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIDepth : MonoBehaviour
{
    public int order;
    public bool isUI;
    public bool includeChildren;

    void Start()
    {
        RefreshOrder();
    }

    void RefreshOrder()
    {
        if(isUI)
        {
            Canvas comp = GetComponent<Canvas>();
            if(comp == null)
            {
                comp = gameObject.AddComponent<Canvas>();
            }
            comp.overrideSorting = true;
            comp.sortingOrder = order;
        }
        else
        {
            Renderer[] arrRenderer = includeChildren?GetComponentsInChildren<Renderer>():GetComponents<Renderer>();
            foreach(Renderer rendererItem in arrRenderer)
            {
                rendererItem.sortingOrder = order;
            }
        }
    }
}
