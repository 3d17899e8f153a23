/*
 * One item of a UI particle burst. It starts at a random spot around the start point and flies
 * toward the target with a speed that grows every physics step. On arrival it asks its emitter to
 * remove it, or destroys itself when it has no emitter.
 */
using UnityEngine;
using Syvelio.Common;

namespace Syvelio.UI.UIPartEmit
{
    public class UIPartEmitItem : CachedMono
    {
        public float flySpeed = 4f;

        public float acceleration = 1.5f;

        public float distributionRadius = 60f;//分配半径 粒子从from向外随机分部的区域

        UIPartEmitter owner;

        //飞行起始点和目标点
        Vector3 from;
        Vector3 to;

        RectTransform rectTrans = null;

        bool fly = false;

        public void Init(UIPartEmitter owner, Vector3 from, Vector3 to)
        {
            this.owner = owner;
            this.from = from;
            this.to = to;
            rectTrans = CachedTransform as RectTransform;
            fly = true;
            // The random offset within distributionRadius spreads the items of one burst instead
            // of stacking them on the start point.
            rectTrans.anchoredPosition = from + Random.insideUnitSphere * distributionRadius;
        }

        void FixedUpdate()
        {
            if (fly)
            {
                // With the defaults the moves are 5.5, 7, 8.5 units and so on. MoveTowards never
                // overshoots, and arrival counts once the squared distance is under 1.
                flySpeed += acceleration;
                Vector3 tagert = Vector3.MoveTowards(rectTrans.anchoredPosition, to, flySpeed);
                rectTrans.anchoredPosition = tagert;
                if ((tagert - to).sqrMagnitude < 1f)
                {
                    fly = false;
                    NotifyDone();
                }
            }
        }

        void NotifyDone()
        {
            if (owner != null)
            {
                owner.RemovePartItem(this);
            }
            else
            {
                Clear();
            }
        }

        public void Clear()
        {
            Destroy(CachedGameObject);
        }
    }
}
