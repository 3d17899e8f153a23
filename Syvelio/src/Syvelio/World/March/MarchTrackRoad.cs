/*
 * Draws the route line of one march from Start to End and tests it against view rectangles. Attach
 * must run before InitTrackRoad, because the first update creates the line object under the
 * owner's transform. The prefab colour comes from the Lua trackType field on that first creation;
 * later updates move, stretch and turn the same object.
 */
namespace Syvelio.World.March
{
    using Syvelio.Common;
    using LuaInterface;
    using UnityEngine;

    public class MarchTrackRoad
    {
        public enum TrackTypeEnum
        {
            Ally = 0,//己方联盟
            Enemy = 1,//敌方
            Neutral = 2,//中立
        }

        public MarchTrackRoad(){}

        public Vector3 Start
        {
            get;
            private set;
        }

        public Vector3 End
        {
            get;
            private set;
        }

        public TrackTypeEnum TrackType
        {
            get;
            set;
        }

        public Transform TrackTransform
        {
            get;
            private set;
        }

        public MarchEntity EntityOwner
        {
            get;
            private set;
        }

        public void InitTrackRoad(Vector3 start, Vector3 end, LuaTable marchData)
        {
            UpdateTrackRoad(start, end, marchData);
        }

        public void UpdateTrackRoad(Vector3 start, Vector3 end, LuaTable marchData)
        {
            Start = start;
            End = end;
            // A missing trackType converts from null to 0, which is Ally.
            TrackType = (TrackTypeEnum)System.Convert.ToInt32(marchData["trackType"]);
            UpdateTrackRoadObject();
        }

        public bool Intersect(Rect rect)
        {
            Vector2 p1 = new Vector2(Start.x, Start.z);
            Vector2 p2 = new Vector2(End.x, End.z);

            // The segment is projected onto the XZ plane to match the rectangles MarchManager
            // builds.
            return CohenSutherlandLineClip.LineIntersect(p1,p2,rect);
        }

        public void Attach(MarchEntity entity)
        {
            EntityOwner = entity;
        }

        void UpdateTrackRoadObject()
        {
            // The prefab is picked only here, so a later change of TrackType keeps the old colour.
            if (null == TrackTransform)
            {
                GameObject obj = CreateTrackRoadObject();
                TrackTransform = obj.transform;
                TrackTransform.SetParent(EntityOwner.cachedTransform, false);
            }

            GameObject trackObj = TrackTransform.gameObject;

            Vector3 dir = End - Start;
            float dis = dir.magnitude;

            GameObject quadObj = CommonUtil.TransFindChildByPath(trackObj,"Quad");
            // Reading MeshFilter.mesh gives this object its own mesh copy, so the colours below
            // affect only this track.
            Mesh quadMesh = quadObj.GetComponent<MeshFilter>().mesh;
            Color[] colors = new Color[quadMesh.vertices.Length];
            for (int i = 0; i < colors.Length; ++i)
            {
                // The red channel carries the inverse length, for example 0.05 for a 20-unit
                // track.
                colors[i] = new Color((1.0f / dis), 0.0f, 0.0f);
            }
            quadMesh.colors = colors;
            quadObj.transform.localScale = new Vector3(quadObj.transform.localScale.x, dis, quadObj.transform.localScale.z);
            // Offset by half the length so the quad spans from the track origin to End once LookAt
            // turns local Z toward End.
            quadObj.transform.localPosition = new Vector3(0.0f, 0.0f, dis/2.0f);

            // Placed at the configured height and turned level toward End, ignoring the heights of
            // Start and End.
            TrackTransform.position = new Vector3(Start.x, MarchConfig.Instance.TrackRoadHeight, Start.z);
            TrackTransform.LookAt(new Vector3(End.x, TrackTransform.position.y, End.z));
        }

        GameObject CreateTrackRoadObject()
        {
            GameObject obj = null;
            switch(TrackType)
            {
                case TrackTypeEnum.Ally:
                    obj = ResourceManager.Instance.loadGameObject("Prefabs/World/NewPathNodeGreen");
                    break;
                case TrackTypeEnum.Enemy:
                    obj = ResourceManager.Instance.loadGameObject("Prefabs/World/NewPathNodeRed");
                    break;
                case TrackTypeEnum.Neutral:
                default:
                    obj = ResourceManager.Instance.loadGameObject("Prefabs/World/NewPathNodeWhite");
                    break;
            }

            return obj;
        }
    }
}
