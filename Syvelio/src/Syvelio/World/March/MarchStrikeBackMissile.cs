/*
 * Flies a missile from a point toward a target Transform along a direction fixed at launch, at
 * constant speed per frame. It booms once it is close enough to where the target is now, and
 * booming and finishing reuse the base class.
 */
namespace Syvelio.World.March
{
    using UnityEngine;
    using Syvelio.Common;

    class MarchStrikeBackMissile : MarchMissile
    {
        Transform target;
        Vector3 direction;

        private void UpdateStrikeBackMissile(Vector3 start, Transform target)
        {
            this.start = new Vector3(start.x, MarchConfig.Instance.ArmyHeight, start.z);
            this.target = target;
            // Only the visible position is jittered; the start field, from which distance is
            // measured, stays unjittered at army height.
            CachedTransform.position = this.start + UnityEngine.Random.insideUnitSphere * WorldSceneModel.LogicToWorldRatio * MarchConfig.Instance.StrikeBackStartPosRandom;
            this.flyObj = base.transform.FindChild("fly").gameObject;
            this.boomObj = base.transform.FindChild("boom").gameObject;
            this.direction = this.target.position - this.start;
            this.direction.y = 0.0f;
            this.direction = this.direction.normalized;
            flyObj.transform.rotation = Quaternion.LookRotation(this.direction);
            flyObj.SetActive(true);
            boomObj.SetActive(false);
            this.isBoom = false;
            this.isFinish = false;
        }

        public override void UpdateFly()
        {
            // If the target has been destroyed, the missile stops moving and never booms.
            if (isBoom || null == this.target)
                return;

            // Unlike the base flight, this uses scaled frame time, so a timeScale of zero freezes
            // the missile.
            float speed = Time.deltaTime * MarchConfig.Instance.StrikeBackMissileSpeed;
            CachedTransform.Translate(this.direction * speed, Space.World);

            // Both distances are squared, so StrikeBackEndPosDistance is compared in squared
            // units. With the target 10 away, totalDis is 100, and a value of 19 triggers the boom
            // once the missile is 9 units out.
            float nowDis = (CachedTransform.position - start).sqrMagnitude;
            float totalDis = (this.target.position - start).sqrMagnitude;
            bool isReach = ((nowDis + MarchConfig.Instance.StrikeBackEndPosDistance) >= totalDis);
            if (isReach)
            {
                Boom();
            }
        }

        public static MarchStrikeBackMissile CreateStrikeBackMissile(MarchMissile.MissileType type, Vector3 start, Transform target, Transform root)
        {
            GameObject missileObj = ResourcePoolManager.Instance.GetObjectFromPool("FX/missile_1070_diren");
            missileObj.transform.SetParent(root, false);
            MarchStrikeBackMissile missile = missileObj.GetComponent<MarchStrikeBackMissile>();
            if (null == missile)
            {
                missile = missileObj.AddComponent<MarchStrikeBackMissile>();
            }
            missile.UpdateStrikeBackMissile(start, target);
            return missile;
        }
    }
}
