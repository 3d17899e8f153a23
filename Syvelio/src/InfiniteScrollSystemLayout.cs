/*
 * Recycles a few real item instances across a longer column, row or grid of empty placeholder
 * slots, so only some entries have a live item at any time. Init clears the old slots and
 * rebuilds. It creates one placeholder per entry under this transform and parents the first items
 * into the first slots. Then each ScrollRect value change turns the content position into a line
 * index. When the view moves far enough, the code moves one line of items from one end of the list
 * into the slots just past the other end. Each placement fires onUpdateItem with the slot index so
 * listeners can refill the item. An IInfiniteScrollSetup component on the same object gets OnInit,
 * then OnUpdateItem per created item, then OnPostSetupItems. Cached layout values use -1 to mean
 * not yet computed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System;
using LuaInterface;


public class InfiniteScrollSystemLayout : UIBehaviour
{
		public enum Direction{
			Vertical,
			Horizontal
		}

		/// <summary>
		/// Placeholder template; AddToInit hides it and clones it once per slot.
		/// </summary>
		public GameObject m_ItemEmpty;
        /// <summary>
        /// Template for the recycled items; its sizeDelta along the scroll axis gives ItemScale.
        /// </summary>
        public GameObject m_ItemBase;
		RectTransform m_parentRectTransform;
        /// <summary>
        /// Scroll content; Awake finds the ScrollRect above it, and its anchored position measures
        /// scroll distance.
        /// </summary>
        public RectTransform m_parentContent;
        public Direction direction = Direction.Vertical;
		/// <summary>
		/// Carries the slot index and the item placed into that slot.
		/// </summary>
		[Serializable]
		public class OnItemPositionChange : UnityEvent<int, GameObject> { }

		/// <summary>
		/// Requested number of live items; AddToInit uses at most m_scrollEmptyItemNum of them.
		/// </summary>
		[SerializeField]
		[Range(0, 30)]
		int m_instantateItemCount = 9;



		/// <summary>
		/// Number of placeholder slots, one per entry.
		/// </summary>
		public int m_scrollEmptyItemNum = 20;
		public InfiniteScrollSystemLayout.OnItemPositionChange onUpdateItem = new InfiniteScrollSystemLayout.OnItemPositionChange();

        /// <summary>
        /// Live items kept in slot order: index 0 sits in the lowest occupied slot, and scrolling
        /// rotates items between the ends.
        /// </summary>
        [System.NonSerialized]
        public List<RectTransform> m_itemList = new List<RectTransform>();
        /// <summary>
        /// Placeholder slots in creation order; the scroll code treats a slot's sibling index as
        /// its index here.
        /// </summary>
        [System.NonSerialized]
        public List<RectTransform> m_itemEmptyList = new List<RectTransform>();

		/// <summary>
		/// -1 means not computed; AddToInit resets it, and the getter recomputes it on next use.
		/// </summary>
		protected float m_offset = -1;
		protected float Offset
		{
			get {
				if(m_offset == -1) {
					ReCalculateAllOffset();
				}
				return m_offset;
			}
			set {
				m_offset = value;
			}
		}

		/// <summary>
		/// Cached gap between lines, read from a GridLayoutGroup for the scroll axis, else from a
		/// vertical or horizontal layout group. With none of these it stays -1 and each read
		/// searches again.
		/// </summary>
		float m_spacing = -1;
		protected float ElementSpacing
		{
			get {
				if(m_spacing == -1) {
					var gridLatout = GetComponent<GridLayoutGroup>();
					if(gridLatout != null) {
						m_spacing = (direction == Direction.Vertical ? gridLatout.spacing.y : gridLatout.spacing.x);
					}else{
						var verticalLayout = GetComponent<VerticalLayoutGroup>();
						if(verticalLayout != null) {
							m_spacing = verticalLayout.spacing;
						}else{
							var horizontalLayout = GetComponent<HorizontalLayoutGroup>();
							if(horizontalLayout != null) {					
								m_spacing = horizontalLayout.spacing;
							}
						}
					}
						
				}
				return m_spacing;
			}
		}

		/// <summary>
		/// Items per line: the grid's constraintCount, or 1 without a grid. It is cached once and
		/// never reset.
		/// </summary>
		int m_rowOrLineElementNum = -1;
		protected float _RowOrLineElementNum
		{
			get {
				if(m_rowOrLineElementNum == -1) {
					var gridLatout = GetComponent<GridLayoutGroup>();
					if(gridLatout != null) {
						m_rowOrLineElementNum = gridLatout.constraintCount;
					}else{
						m_rowOrLineElementNum = 1;
					}
				}
				return m_rowOrLineElementNum;
			}
		}

		protected RectTransform _RectTransform
		{
			get {
				if(m_parentRectTransform == null) {
                    m_parentRectTransform = m_parentContent;
				}
				return m_parentRectTransform;
			}
		}

		/// <summary>
		/// Vertical sign is flipped so both axes give the same sign for the same scroll direction.
		/// </summary>
		float AnchoredPosition
		{
			get {
				return direction == Direction.Vertical ? -_RectTransform.anchoredPosition.y : _RectTransform.anchoredPosition.x; 
			}
		}

        /// <summary>
        /// Item length along the scroll axis, cached after the first successful read.
        /// </summary>
        float m_itemScale = -1;
        public float ItemScale
        {
            get {
                if(m_ItemEmpty != null && m_itemScale == -1) {
					m_itemScale = (direction == Direction.Vertical ? m_ItemBase.GetComponent<RectTransform>().sizeDelta.y : m_ItemBase.GetComponent<RectTransform>().sizeDelta.x);
                }
                return m_itemScale;
            }
        }

		/// <summary>
		/// Listens to the ScrollRect that holds m_parentContent, so m_parentContent must be
		/// assigned before Awake.
		/// </summary>
		void Awake()
		{
			_RectTransform.GetComponentInParent<ScrollRect>().onValueChanged.AddListener(
				(Vector2 v) => {
				onValueChange(v);
			});
		}

		/// <summary>
		/// Rebuilds all slots and items for a new entry count; RefreshItemData also routes through
		/// here.
		/// </summary>
		public void Init(
			int InstantateItemCount,
            GameObject obj,
            LuaFunction itemUpdataLuaFunc,
			int scrollItemNum
		)
		{
			m_instantateItemCount = InstantateItemCount;
            m_scrollEmptyItemNum  = scrollItemNum;
            // A template already present wins over obj.
            if(m_ItemBase == null) {
                m_ItemBase = obj;
            }
			// Throws if no IInfiniteScrollSetup sits on this GameObject.
			IInfiniteScrollSetup setup = GetComponent<IInfiniteScrollSetup>();
            m_itemUpdataLuaFunc = itemUpdataLuaFunc;
            setup.OnInit(m_itemUpdataLuaFunc);

            // Destroying a slot also destroys the item parented inside it. Destroy is deferred to
            // the end of the frame.
            if(m_itemEmptyList != null && m_itemEmptyList.Count != 0) {
                for(int i = 0; i < m_itemEmptyList.Count; ++i) {
                    GameObject.Destroy(m_itemEmptyList[i].gameObject);
                }
            }


            
            m_itemEmptyList.Clear();
            m_itemList.Clear();

            AddToInit();
        }

        void AddToInit()
        {
            IInfiniteScrollSetup setup = GetComponent<IInfiniteScrollSetup>();

			// sample item
            m_ItemEmpty.gameObject.SetActive(false);
            // Templates stay hidden so only clones are visible and laid out.
            m_ItemBase.SetActive(false);

            // Slots are parented under this transform so its layout group positions them, and each
            // is named by its index.
            for (int i = 0; i < m_scrollEmptyItemNum; ++i) {
                var item = GameObject.Instantiate(m_ItemEmpty.GetComponent<RectTransform>()) as RectTransform;
                item.SetParent(transform, false);
                item.gameObject.SetActive(true);
                item.name = i.ToString();
                m_itemEmptyList.Add(item);
            }

            // item instantiate & initialize
            if(m_scrollEmptyItemNum > 0) {
                // min(items, slots): with 9 items and 20 slots this gives 9 items, with 9 items
                // and 5 slots it gives 5.
                int itemNum = m_instantateItemCount < m_scrollEmptyItemNum ? m_instantateItemCount : m_scrollEmptyItemNum;
                for (int i = 0; i < itemNum; ++i) {
                    // Items are instantiated without a parent and are passed to setup before they
                    // are placed in slots.
                    var item = GameObject.Instantiate(m_ItemBase.GetComponent<RectTransform>()) as RectTransform;
                    item.name = i.ToString();
                    m_itemList.Add(item);
                    item.gameObject.SetActive(true);
                    setup.OnUpdateItem(i, item.gameObject);
                }
            }

            // Runs after items exist but before they are placed, so listeners it adds receive the
            // Invoke calls below.
            setup.OnPostSetupItems();

            // Item i goes into slot i, centred by zeroing its local position.
            for(int i = 0; i < m_itemList.Count; ++i) {
                m_itemList[i].SetParent(m_itemEmptyList[i]);
                m_itemList[i].localPosition = Vector3.zero;
                m_itemList[i].localScale    = Vector3.one;
                onUpdateItem.Invoke(i, m_itemList[i].gameObject);
            }

            m_offset = -1;

			// Total lines = ceil(slots / perLine), e.g. 20 slots at 3 per line gives 7; the same
			// formula gives item lines, e.g. 9 items give 3.
			currenAllLine = Mathf.CeilToInt((float)m_itemEmptyList.Count / (float)_RowOrLineElementNum);
			lastLineOrRow = Mathf.CeilToInt((float)m_itemList.Count / (float)_RowOrLineElementNum);

            CheckValid();

			// lastDirection = -1 makes the first value change after a rebuild only record the
			// scroll value.
			currenStartLine = -1;
			lastDirection = -1;

            lastShowItemListStarLineOrRow = 0;
            lastShowItemListEndLineOrRow = Mathf.CeilToInt((float)m_itemList.Count / _RowOrLineElementNum);
        }

        int lastLineOrRow = 0;
        int currenAllLine = 0;
        int currenStartLine = 0;

        /// <summary>
        /// Line window currently covered by live items; each recycle step shifts it by one line.
        /// </summary>
        int lastShowItemListStarLineOrRow = 0;
        int lastShowItemListEndLineOrRow = 0;

		void Update()
		{
		}

        /// <summary>
        /// Recycling runs only when there are fewer items than slots; 9 items for 9 slots sets
        /// isValid to false.
        /// </summary>
        bool CheckValid()
        {
            if(m_instantateItemCount >= m_scrollEmptyItemNum) {
                isValid = false;
            }
            else {
                isValid = true;
            }
            return isValid;
        }

		/// <summary>
		/// Previous normalized scroll value on the axis; its sign against the new value gives the
		/// scroll direction.
		/// </summary>
		float lastDirection = 0;
        private bool isValid = false;
        /// <summary>
        /// Kept so RefreshItemData can pass the same callback back into Init.
        /// </summary>
        private LuaFunction m_itemUpdataLuaFunc;

        /// <summary>
        /// Rebuilds with a new slot count, keeping the item count, template and callback, then
        /// scrolls back to the start.
        /// </summary>
        public void RefreshItemData(int RestSize)
        {
            Init(m_instantateItemCount, m_ItemBase, m_itemUpdataLuaFunc, RestSize);
			ScrollRect _scrollRect = _RectTransform.GetComponentInParent<ScrollRect> ();
			if (_scrollRect != null) {
				// Only resets when this ScrollRect scrolls the content used here; vertical 1 is
				// the top and horizontal 0 is the left edge.
				if ((_scrollRect.content == m_parentRectTransform)) {
					_scrollRect.verticalNormalizedPosition = 1;
					if (direction == Direction.Horizontal) {
						_scrollRect.horizontalNormalizedPosition = 0;
					}
				}
			}
        }

		/// <summary>
		/// Stores content position minus this object's anchored position on the axis; onValueChange
		/// adds it to AnchoredPosition.
		/// </summary>
		public void ReCalculateAllOffset()
		{
			float contentParentPos = (direction == Direction.Vertical ? m_parentContent.anchoredPosition.y : m_parentContent.anchoredPosition.x);
			RectTransform scrollItem = GetComponent<RectTransform>();
			float infiniteItemParentPos = (direction == Direction.Vertical ? scrollItem.anchoredPosition.y : scrollItem.anchoredPosition.x);
			m_offset =  contentParentPos - infiniteItemParentPos;
		}
          
		void onValueChange(Vector2 v)
		{
			// Vertical normalized position falls toward the bottom and horizontal rises toward the
			// right, which the test below relies on.
			float nowDirection = direction  == Direction.Vertical ? v.y : v.x;
            if(lastDirection == -1) {
                lastDirection = nowDirection;
                return;
            }

            if(!isValid) {
                return;
            }

			// Lines scrolled past, e.g. distance -330 with ItemScale 100 and spacing 10 gives pos
			// 3.
			var pos = Mathf.Abs((AnchoredPosition + Offset) / (ItemScale + ElementSpacing));
			// Ignores positions before the first line or beyond the last.
			if(AnchoredPosition + Offset > 0 || pos > currenAllLine)
                return;

			if(direction == Direction.Vertical ? lastDirection > nowDirection : lastDirection < nowDirection) {
				// Recycles only once pos is more than two lines past the window start, e.g. start
				// 0 and pos 2.5.
				if(pos > lastShowItemListStarLineOrRow + 2) {
                    int targetIndex = -1;
                    // Moves at most one line of items per event, taking the first item each time.
                    for(int i = 0; i < _RowOrLineElementNum; ++i) {
                        int itemCount  = m_itemList.Count - 1;
                        RectTransform _rect = m_itemList[itemCount];
                        // Slot just after the current last item's slot.
                        int oldParentItemIndex = _rect.parent.GetSiblingIndex() + 1;
						if(oldParentItemIndex < m_itemEmptyList.Count) {
                            if(targetIndex == -1) {
                                // Locks onto the first target line so a short final line does not
                                // pull items from the next line.
                                targetIndex = oldParentItemIndex / (int)_RowOrLineElementNum;
                            }
                            if(targetIndex == oldParentItemIndex / (int)_RowOrLineElementNum) {                                        
								RectTransform _rect2 = m_itemList[0];
								m_itemList.Remove(_rect2);
                                // Moving the first item to the end keeps the list in slot order.
                                m_itemList.Add(_rect2);

                                _rect2.SetParent(m_itemEmptyList[oldParentItemIndex]);
                                _rect2.localPosition = Vector3.zero;
                                // Lets listeners refill the item for its new entry.
                                onUpdateItem.Invoke(oldParentItemIndex, _rect2.gameObject);
                            }
                        }
                    }
                    // The window moves one line per event, so a fast scroll catches up over
                    // several events.
                    lastShowItemListStarLineOrRow += 1;
                    lastShowItemListEndLineOrRow += 1;
                }
			}
			else {
				// Backward: pull items back once pos drops below the window start.
				if(pos < lastShowItemListStarLineOrRow) {
                    int targetIndex = -1;
                    for(int i = 0; i < _RowOrLineElementNum; ++i) {
                        RectTransform _rect = m_itemList[0];
                        // Slot just before the first item's slot.
                        int oldParentItemIndex = _rect.parent.GetSiblingIndex() - 1;
                        if(oldParentItemIndex >= 0) {
                            if(targetIndex == -1) {
                                targetIndex = oldParentItemIndex / (int)_RowOrLineElementNum;
                            }
                            if(targetIndex == oldParentItemIndex / (int)_RowOrLineElementNum) {
                                // The last item moves to the front to keep slot order.
                                RectTransform _rect2 = m_itemList[m_itemList.Count - 1];
                                m_itemList.Remove(_rect2);
                                m_itemList.Insert(0, _rect2);
                                _rect2.SetParent(m_itemEmptyList[oldParentItemIndex]);
                                _rect2.localPosition = Vector3.zero;
                                onUpdateItem.Invoke(oldParentItemIndex, _rect2.gameObject);
                            }
                        }
                    }
                    lastShowItemListStarLineOrRow -= 1;
                    lastShowItemListEndLineOrRow -= 1;
				}
			}

			// Stored for the direction test on the next event.
			lastDirection = nowDirection;
		}	
}
