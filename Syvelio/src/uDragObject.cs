/*
 * Moves a RectTransform by each drag event's pointer delta. When no target is set, it uses this
 * object's own RectTransform.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[AddComponentMenu("uTools/Internal/Drag Object(uTools)")]
public class uDragObject : MonoBehaviour, IDragHandler
{
	public RectTransform target;

	RectTransform cacheTarget
	{
		get
		{
			if (this.target == null)
			{
				this.target = GetComponent<RectTransform>();
			}
			return this.target;
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		RectTransform _transform = this.cacheTarget;
		// The screen-space delta is added straight to localPosition, so parent scaling changes how
		// far the item moves.
		_transform.localPosition += new Vector3(eventData.delta.x, eventData.delta.y, 0);
	}
}
