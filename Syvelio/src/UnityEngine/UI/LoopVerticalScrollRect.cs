/*
 * Vertical version of LoopScrollRect. It sizes each item by its preferred height plus spacing and
 * reads scroll vectors on y. UpdateItems adds or removes at most one item at each end, depending
 * on where the view bounds sit against the content bounds.
 */
namespace UnityEngine.UI
{
	public class LoopVerticalScrollRect : LoopScrollRect
	{
		public LoopVerticalScrollRect()
		{
		}

		protected override float GetSize(RectTransform item)
		{
			return LayoutUtility.GetPreferredHeight(item) + contentSpacing;
		}

		protected override float GetDimension(Vector2 vector)
		{
			return vector.y;
		}

		protected override Vector2 GetVector(float value)
		{
			return new Vector2(0, value);
		}

		protected override void Awake()
		{
			base.Awake();

			directionSign = -1;
			GridLayoutGroup layout = content.GetComponent<GridLayoutGroup>();
			// A grid on the content must use FixedColumnCount. Any other constraint only logs an
			// error, and setup continues.
			if (layout != null && layout.constraint != GridLayoutGroup.Constraint.FixedColumnCount)
			{
				Debug.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
			}
		}

		protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
		{
			bool changed = false;
			// There is a tolerance of 1 unit: once the view's bottom comes within 1 of the
			// content's bottom, one item is appended.
			if (viewBounds.min.y < contentBounds.min.y + 1)
			{
				// add bottom
				float size = NewItemAtEnd();
				if (size > 0)
				{
					// content changed, grow size and keep previous scroll position
					if (threshold < size)
					{
						// threshold is raised to 1.1 times the largest item added. For example, a
						// 50-high item makes it 55, so an item is removed only once more than that
						// much content lies beyond the view, and an add is not undone straight
						// away.
						threshold = size * 1.1f;
					}
					changed = true;
				}
			}
			else if (viewBounds.min.y > contentBounds.min.y + threshold)
			{
				// remove bottom
				float size = DeleteItemAtEnd();
				if (size > 0)
				{
					// content changed, will shrink
					changed = true;
				}
			}
			if (viewBounds.max.y > contentBounds.max.y - 1)
			{
				// add top
				float size = NewItemAtStart();
				if (size > 0)
				{
					// content changed, grow size and keep previous scroll position
					if (threshold < size)
					{
						threshold = size * 1.1f;
					}
					changed = true;
				}
			}
			else if (viewBounds.max.y < contentBounds.max.y - threshold)
			{
				// remove top
				float size = DeleteItemAtStart();
				if (size > 0)
				{
					// content changed, will shrink
					changed = true;
				}
			}
			// Returns true if either end gained or lost an item.
			return changed;
		}
	}
}
