/*
 * Spawns a limited number of fly items from a template and spreads their creation over physics
 * steps. Init sets the id, template and completion callback, and Emit arms a burst. FixedUpdate
 * then instantiates the items, and each item calls RemovePartItem when it arrives. The callback
 * receives the id only when a removal happens after emitting has stopped and no live items are
 * left.
 */
using UnityEngine;
using System.Collections.Generic;
using Syvelio.Common;
using System;

namespace Syvelio.UI.UIPartEmit
{
    //飞行物品
    public class UIPartEmitter : CachedMono
    {
        public int MaxPartCount = 10;//最大发射实例数量
        public int CountPerFrame = 3;//每帧最大实例化数量

        //飞行物集合
        List<UIPartEmitItem> parts = new List<UIPartEmitItem>();

        Vector3 from = Vector3.zero;
        Vector3 to = Vector3.zero;
        int count = 0;
        GameObject itemTemplate = null;
        System.Action<string> callBack;

        public string ID
        {
            get;
            private set;
        }

        public void Init(string id, GameObject itemTemplate, System.Action<string> callBack)
        {
            this.ID = id;
            this.itemTemplate = itemTemplate;
            this.callBack = callBack;
        }

        public void Init(string id, string resPath, System.Action<string> callBack)
        {
            this.ID = id;
            this.callBack = callBack;
        }

        bool isEmit = false;
        int currentCount = 0;
        public void Emit(int count, Vector3 from, Vector3 to)
        {
            if (itemTemplate == null || count <=0)
            {
                return;
            }

            // Bursts are capped at MaxPartCount, so with the defaults Emit(25, ...) creates 10
            // items. A new Emit restarts the count, while items already flying keep the endpoints
            // they were given.
            this.count = Mathf.Min(count, MaxPartCount);
            this.from = from;
            this.to = to;
            isEmit = true;
            currentCount = 0;
        }

        void FixedUpdate()
        {
            if (!isEmit)
            {
                return;
            }

            if (currentCount < count)
            {
                // At most CountPerFrame items are created per step. A count of 10 with 3 per step
                // creates 3, 3, 3 and 1, and the step after that clears isEmit.
                for (int i = 0; i < CountPerFrame && currentCount < count; i++)
                {
                    CreatePartItem();
                    currentCount += 1;
                }
            }
            else
            {
                isEmit = false;
            }
        }

        void CreatePartItem()
        {
            if (itemTemplate == null)
            {
                return;
            }
            GameObject model = GameObject.Instantiate(itemTemplate);
            // Passing false keeps the template's local layout under the emitter; the item then
            // sets its own anchoredPosition in Init.
            model.transform.SetParent(CachedTransform, false);
            UIPartEmitItem com = model.GetComponent<UIPartEmitItem>();
            if (com == null)
            {
                com = model.AddComponent<UIPartEmitItem>();
            }
            com.Init(this,from,to);
            parts.Add(com);
        }

        public void RemovePartItem(UIPartEmitItem item)
        {
            item.Clear();
            parts.Remove(item);
            if (!isEmit )
            {
                if(parts.Count <= 0)
                {
                    if (callBack != null)
                    {
                        callBack(ID);
                    }
                }
            }
        }

        void Clear()
        {

        }
    }
}
