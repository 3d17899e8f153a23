/*
 * Animates batches of UI objects that fly to a shared target point. The singleton manager keeps
 * one group GameObject per string id under the main UI top layer. Callers init a group, add
 * objects to it, then launch it. A launched group lays its items out in a centred grid unless its
 * type is Custom, then releases one item every 0.2 s of real time. Each item accelerates toward
 * the target and, on arrival, has its group destroy and remove it, which fires the per-item
 * callback and, once the list is empty, the completion callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Syvelio.Common;
using System;

namespace Syvelio.UI.UIFloat
{
    /// <summary>
    /// A single flying object that stays parked until Launch and then moves in FixedUpdate.
    /// </summary>
    class UIFloatItem : Syvelio.Common.CachedMono
    {
        UIFloatItemGroup owner;
        public float flySpeed = 2f;
        private Vector3 to;
        /// <summary>
        /// Added to flySpeed on every fixed step, so the step length grows linearly: 2.5, 3.0, 3.5
        /// and so on.
        /// </summary>
        public float acceleration = 0.5f;
        /// <summary>
        /// The group reads this only from its first item, and uses it as the grid cell size for
        /// every item.
        /// </summary>
        public Vector2 size = new Vector2(100, 100);
        private RectTransform rectTrans;
        private bool fly;

        public void Init(UIFloatItemGroup owner,Vector3 to)
        {
            this.owner = owner;
            this.to = to;
            rectTrans = this.CachedTransform as RectTransform;
            fly = false;
        }

        public void Launch()
        {
            // Being the last sibling draws this item above the other children of the group.
            CachedTransform.SetAsLastSibling();
            fly = true;
        }

        void FixedUpdate()
        {
            if(!fly)
            {
                return;
            }
            flySpeed += acceleration;
            // MoveTowards never overshoots, so the item lands exactly on the target once the step
            // length exceeds the remaining distance.
            Vector3 pos = Vector3.MoveTowards(rectTrans.anchoredPosition,to,flySpeed);
            rectTrans.anchoredPosition = pos;
            // Arrival is a squared distance under 1, so within one UI unit.
            if((pos - to).sqrMagnitude < 1)
            {
                fly = false;
                NotifyDone();
            }
        }

        /// <summary>
        /// Ownerless items destroy themselves, so that no callbacks fire.
        /// </summary>
        private void NotifyDone()
        {
            if (owner != null)
            {
                owner.RemoveItem(this);
            }
            else
            {
                Clear();
            }
        }

        public void Clear()
        {
            GameObject.Destroy(CachedGameObject);
        }
    }

    /// <summary>
    /// A batch of items sharing one target, launch order and callback pair, keyed by ID.
    /// </summary>
    class UIFloatItemGroup : Syvelio.Common.CachedMono
    {
        private UIFloatItemManager.StartPosType startPosType;

        private Vector2 targetPos;
        private System.Action<string> callBack;
        private System.Action<string> completeCallBack;
        private List<UIFloatItem> items = new List<UIFloatItem>();
        private bool launch;
        private float lastLaunchTime;
        private float itemLaunchInterval = 0.2f;
        private float ItemPerRow = 4f;

        public string ID
        {
            get;
            private set;
        }

        private Queue<UIFloatItem> launchQueue = new Queue<UIFloatItem>();

        public void Init(string id, UIFloatItemManager.StartPosType startPosType, Vector2 targetPos, System.Action<string> callBack)
        {
            ID = id;
            this.startPosType = startPosType;
            this.targetPos = targetPos;
            this.callBack = callBack;
            launch = false;
        }

        public void Init(string id, UIFloatItemManager.StartPosType startPosType, Vector2 targetPos, System.Action<string> callBack, System.Action<string> completeCallBack)
        {
            ID = id;
            this.startPosType = startPosType;
            this.targetPos = targetPos;
            this.callBack = callBack;
            this.completeCallBack = completeCallBack;
            launch = false;
        }

        public void AddItem(GameObject obj)
        {
            RectTransform rect = obj.transform as RectTransform;
            // Kept so the anchored position survives reparenting with worldPositionStays false.
            Vector2 anchoredPos = rect.anchoredPosition;
            obj.transform.SetParent(CachedTransform, false);
            rect.anchoredPosition = anchoredPos;
            UIFloatItem item = obj.GetComponent<UIFloatItem>();
            if (item == null)
            {
                item = obj.AddComponent<UIFloatItem>();
            }
            // targetPos is compared with the items' anchored positions, so it is in this group's
            // local UI space.
            item.Init(this, targetPos);
            items.Add(item);
        }

        public void Launch()
        {
            InitItemPos();
            launch = true;
            // Back-dating the timestamp by one interval lets the first item go out on the next
            // FixedUpdate instead of a full interval later.
            lastLaunchTime = Time.realtimeSinceStartup - itemLaunchInterval;

            for (int i = 0; i < items.Count; i++)
            {
                launchQueue.Enqueue(items[i]);
            }
        }

        /// <summary>
        /// Uses realtimeSinceStartup, so launch spacing ignores Time.timeScale.
        /// </summary>
        void FixedUpdate()
        {
            if (!launch)
            {
                return;
            }

            float deltaTime = Time.realtimeSinceStartup - lastLaunchTime;
            if (deltaTime > itemLaunchInterval)
            {
                lastLaunchTime = Time.realtimeSinceStartup;
                // launch turns off one interval after the last item was dequeued, when the queue
                // is found empty.
                if (launchQueue.Count <= 0)
                {
                    launch = false;
                    return;
                }
                UIFloatItem item = launchQueue.Dequeue();
                item.Launch();
            }
        }

        /// <summary>
        /// Destroy is deferred by Unity, so the object is still present during the callbacks below.
        /// </summary>
        public void RemoveItem(UIFloatItem item)
        {
            item.Clear();
            items.Remove(item);
            if (callBack != null)
            {
                callBack.Invoke(ID);
            }

            // The completion callback fires when the last item is removed, counting items added
            // after launch as well.
            if (items.Count == 0 && completeCallBack != null)
            {
                completeCallBack.Invoke(ID);
            }
        }

        /// <summary>
        /// Centres the grid on the group origin. For example, 6 items of size 100 with 4 per row
        /// give x = -150 and y = 50: row one sits at x -150, -50, 50 and 150, and row two restarts
        /// at -150 with y = -50, so a short last row is left-aligned, not centred.
        /// </summary>
        private void InitItemPos()
        {
            if (startPosType == UIFloatItemManager.StartPosType.Custom)
            {
                return;
            }

            if (items.Count <= 0)
            {
                return;
            }

            int count = items.Count;
            Vector2 itemSize = items[0].size;

            float firstRowCount = Mathf.Min(count, ItemPerRow);
            float halfWidth = firstRowCount * 0.5f;
            float x = -(halfWidth - 0.5f) * itemSize.x;

            int rows = Mathf.CeilToInt(count / ItemPerRow);
            float halfHeight = rows * 0.5f;
            float y = (halfHeight - 0.5f) * itemSize.y;

            float startX = x;
            float startY = y;

            for (int i = 0; i < items.Count; i++)
            {
                UIFloatItem item = items[i];
                RectTransform rect = item.CachedTransform as RectTransform;
                rect.anchoredPosition = new Vector2(startX, startY);

                // A float modulo that wraps after every fourth item. The i > 0 test only excludes
                // i = 0, which the modulo already skips.
                if ((i > 0) && (((i + 1) % ItemPerRow) == 0))
                {
                    startY -= itemSize.y;
                    startX = x;
                }
                else
                {
                    startX += itemSize.x;
                }
            }
        }
    }

    public class UIFloatItemManager : Syvelio.Common.TSingleton<UIFloatItemManager>
    {
        public enum StartPosType
        {
            Center,
            Custom,
        }

        Dictionary<string, UIFloatItemGroup> groups = new Dictionary<string, UIFloatItemGroup>();

        protected override void OnResetInstance()
        {
            groups.Clear();
        }

        /// <summary>
        /// Reuses an existing group for the id and re-inits it. This overload leaves in place any
        /// completion callback set by an earlier five-argument Init.
        /// </summary>
        public void InitFloatItemGroup(string id, StartPosType startPosType, Vector2 targetPos, System.Action<string> callBack)
        {
            UIFloatItemGroup group = null;
            if (!groups.TryGetValue(id, out group))
            {
                group = CreateFloatItemGroup(id);
            }
            group.Init(id, startPosType, targetPos, callBack);
        }

        public void InitFloatItemGroup(string id, StartPosType startPosType, Vector2 targetPos, System.Action<string> callBack, System.Action<string> completeCallBack)
        {
            UIFloatItemGroup group = null;
            if (!groups.TryGetValue(id, out group))
            {
                group = CreateFloatItemGroup(id);
            }
            group.Init(id, startPosType, targetPos, callBack, completeCallBack);
        }

        /// <summary>
        /// Unknown ids are ignored silently, so InitFloatItemGroup must come first.
        /// </summary>
        public void AddFloatItem(string id, GameObject obj)
        {
            UIFloatItemGroup group = null;
            if (groups.TryGetValue(id, out group))
            {
                group.AddItem(obj);
            }
        }

        public void Launch(string id)
        {
            UIFloatItemGroup group = null;
            if (groups.TryGetValue(id, out group))
            {
                group.Launch();
            }
        }

        private UIFloatItemGroup CreateFloatItemGroup(string id)
        {
            GameObject obj = new GameObject(id);
            // Adding the RectTransform before the group component lets the items' anchored
            // positions work relative to a UI rect.
            obj.AddComponent<RectTransform>();
            UIFloatItemGroup group = obj.AddComponent<UIFloatItemGroup>();
            Transform trans = group.transform;
            trans.SetParent(uGUI_Init.Instance.GetUINode(uGUI_Init.UINodeEnum.MainUIRootTopLayer).transform, false);
            // Groups stay in the dictionary after their items finish, so a later Init with the
            // same id reuses this GameObject.
            groups[id] = group;
            return group;
        }
    }
}
