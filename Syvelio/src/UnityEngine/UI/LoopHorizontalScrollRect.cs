using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class LoopHorizontalScrollRect : LoopScrollRect
    {

		public LoopHorizontalScrollRect()
		{
			
		}

        protected override float GetSize(RectTransform item)
        {
            // Spacing is included, so adding or removing an item shifts the content bounds by
            // exactly this amount.
            float size = LayoutUtility.GetPreferredWidth(item) + contentSpacing ;
            return size;
        }

		protected override float GetDimension(Vector2 vector)
		{
			return vector.x;
		}
		
		protected override Vector2 GetVector(float value)
		{
			return new Vector2(-value, 0);
		}

		protected override void Awake()
		{
			base.Awake();
			
			directionSign = 1;
            
			var GridLayout = this.content.GetComponent<GridLayoutGroup>();
			// Only fixed-row grids are supported. Other constraints log an error, but setup
			// continues.
			if(GridLayout != null && GridLayout.constraint != GridLayoutGroup.Constraint.FixedRowCount) {
				Debug.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
			}
		}

		protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
		{
			// Each edge adds or removes at most one item per call. Callers repeat while this
			// returns true.
			bool changed = false;
			// view reaches past the content end: add an item at the end
			if(viewBounds.max.x > contentBounds.max.x)
			{
				float size = NewItemAtEnd();
				// Threshold grows to 1.1× the largest added item, so the removal margin stays
				// above an item's size. This stops an item added in one pass from being removed in
				// the next. For example, size 200 gives a threshold of 220.
				if(size > 0)
                {
                    // keep threshold to normal
                    if (threshold < size)
						threshold = size * 1.1f;
					changed = true;
				}
			}
			// content extends past the view end: remove an item at the end
			else if(viewBounds.max.x < contentBounds.max.x - threshold)
			{
                float size = DeleteItemAtEnd();
				if(size > 0)
                {
                    changed = true;
				}
			}
			
			// view reaches past the content start: add an item at the start
			if(viewBounds.min.x < contentBounds.min.x)
			{
                float size = NewItemAtStart();
				if(size > 0)
				{
                    // keep threshold to normal
                    if (threshold < size)
						threshold = size * 1.1f;
					changed = true;
				}
			}
			// content extends past the view start: remove an item at the start
			else if(viewBounds.min.x > contentBounds.min.x + threshold)
			{
                float size = DeleteItemAtStart();
				if(size > 0)
                {
                    changed = true;
				}
			}
			
			return changed;
		}
		
    }
}
