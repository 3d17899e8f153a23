/*
 * Flies a pooled missile effect in a straight line from a jittered start to a jittered end, over a
 * time set by distance and speed. On arrival it swaps the fly child for the boom child and marks
 * itself finished after BoomTime. CreateMissile picks the prefab by type, parents it and
 * initialises it; the owner then calls UpdateFly each frame, polls IsDone and calls Clear to
 * return the object to the pool. The protected fields are shared with MarchStrikeBackMissile,
 * which replaces the flight rule.
 */
namespace Syvelio.World.March
{
    using Syvelio.Common;
    using UnityEngine;

    public class MarchMissile : CachedMono
    {
        public enum MissileType
        {
            /// <summary>
            /// Each value selects its own pooled prefab in CreateMissile; any other value falls
            /// back to the M1070 prefab.
            /// </summary>
            M1070 = 0,
            M1071 = 1,
            M1072 = 2,
        }

        protected Vector3 start;
        protected Vector3 end;
        protected float startTime;
        protected float totalTime;
        protected bool isBoom;
        protected bool isFinish;
        protected GameObject flyObj;
        protected GameObject boomObj;

        private void UpdateMissile(Vector3 start, Vector3 end)
        {
            this.start = start + UnityEngine.Random.insideUnitSphere * WorldSceneModel.LogicToWorldRatio * MarchConfig.Instance.StartPosRandom;
            this.end = end + UnityEngine.Random.insideUnitSphere * WorldSceneModel.LogicToWorldRatio * MarchConfig.Instance.EndPosRandom;
            // Duration uses the un-jittered parameters rather than the fields, so points 30 units
            // apart at speed 10 give 3 seconds whatever the jitter. Real time is used, so
            // timeScale does not slow the flight.
            this.totalTime = (end-start).magnitude / MarchConfig.Instance.MissileSpeed;
            this.startTime = Time.realtimeSinceStartup;
            this.flyObj = CachedTransform.FindChild("fly").gameObject;
            this.boomObj = CachedTransform.FindChild("boom").gameObject;
            Vector3 dir = this.end - this.start;
            // Flattened so the effect turns only about the vertical axis.
            dir.y = 0.0f;
            flyObj.transform.rotation = Quaternion.LookRotation(dir);
            flyObj.SetActive(true);
            boomObj.SetActive(false);
            this.isBoom = false;
            this.isFinish = false;
        }

        public virtual void UpdateFly()
        {
            if (isBoom)
                return;

            float duration = Time.realtimeSinceStartup - this.startTime;
            float progress = duration / this.totalTime;
            // Clamping makes progress exactly 1 once the time is up, so the 0.001 test below is
            // reached and the missile cannot overshoot End.
            progress = Mathf.Clamp01(progress);
            Vector3 pos = this.start + (end - start) * progress;
            pos.y = MarchConfig.Instance.ArmyHeight;
            CachedTransform.position = pos;
            if (Mathf.Abs(progress - 1.0f) < 0.001)
            {
                Boom();
            }
        }

        protected void Boom()
        {
            this.isBoom = true;
            flyObj.SetActive(false);
            boomObj.SetActive(true);
            // Called by name, so renaming BoomFinish stops the missile from ever finishing.
            Invoke("BoomFinish", MarchConfig.Instance.BoomTime);
        }

        void BoomFinish()
        {
            this.isFinish = true;
            flyObj.SetActive(false);
            boomObj.SetActive(false);
        }

        public bool IsDone()
        {
            return isFinish;
        }

        public void Clear()
        {
            ResourcePoolManager.Instance.ReturnObjectToPool(this.gameObject);
        }

        public static MarchMissile CreateMissile(MarchMissile.MissileType type,Vector3 start, Vector3 end, Transform root)
        {
            GameObject missileObj = null;
            switch(type)
            {
                case MarchMissile.MissileType.M1070:
                    missileObj = ResourcePoolManager.Instance.GetObjectFromPool("FX/missile_1070");
                    break;
                case MarchMissile.MissileType.M1071:
                    missileObj = ResourcePoolManager.Instance.GetObjectFromPool("FX/missile_1071");
                    break;
                case MarchMissile.MissileType.M1072:
                    missileObj = ResourcePoolManager.Instance.GetObjectFromPool("FX/missile_1072");
                    break;
                default:
                    missileObj = ResourcePoolManager.Instance.GetObjectFromPool("FX/missile_1070");
                    break;
            }                

            // Passing false keeps the pooled object's local transform values under the new parent.
            missileObj.transform.SetParent(root, false);
            MarchMissile missile = missileObj.GetComponent<MarchMissile>();
            if (null == missile)
            {
                missile = missileObj.AddComponent<MarchMissile>();
            }
            missile.UpdateMissile(start, end);
            return missile;
        }        
    }
}
