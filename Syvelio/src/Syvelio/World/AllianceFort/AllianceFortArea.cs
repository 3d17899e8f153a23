/*
 * Represents one alliance fort area on the world map as a pooled prefab whose size, position and
 * tint follow the latest values passed to Update. Update must run first, because it fetches the
 * prefab from the pool on first use and caches the two SetRenderQueue components that SetPriority
 * and UpdateColor write to. The manager orders areas through CompareTo and hands each its sorted
 * index as a queue value. Clear stops the pulse animation and returns the prefab to the pool.
 */
using UnityEngine;

namespace Syvelio.World.AllianceFort
{
    class AllianceFortArea : System.IComparable<AllianceFortArea>
    {
        public static float CellToModel = 0.3f;
        /// <summary>
        /// Both tints use alpha 74/255, roughly 29% opacity.
        /// </summary>
        public static Color MineColor = new Color(0, 66.0f / 255, 75.0f / 255, 74.0f / 255);
        public static Color OtherColor = new Color(1, 0, 0, 74.0f / 255);

        internal AllianceFortArea(int uid)
        {
            UID = uid;
        }

        internal void Update(uint buildTimeStamp, Vector3 cellPos, int size, int allianceID) 
        {
            BuildTimeStamp = buildTimeStamp;
            CellPos = cellPos;
            Size = size;
            AllianceID = allianceID;

            if (FortAreaRoot == null)
            {
                CreateFortArea();
            }

            Vector3 scale = Vector3.one;
            // Size is in cells, so size 10 with CellToModel 0.3 gives an X and Y scale of 3, while
            // Z stays 1.
            scale.x *= CellToModel * size;
            scale.y *= CellToModel * size;
            FortAreaRoot.localScale = scale;

            // The cell position is shifted by UnitOffset before conversion to world units, and the
            // result is local to the manager's shared root.
            FortAreaRoot.localPosition = (cellPos + global::World.WorldCellInfo.UnitOffset) * WorldSceneModel.LogicToWorldRatio;
            UpdateColor();
            // Restarts the diffuse pulse on every update; Clear stops it again before the object
            // goes back to the pool.
            FortAreaRoot.FindChild("diffuse").GetComponent<FortAreaDiffuse>().InitAreaDiffuse();
        }

        internal void SetPriority(int priority)
        {
            if (setRenderQueue != null)
            {
                setRenderQueue.queue = priority;
            }

            if (diffuseRenderQueue != null)
            {
                diffuseRenderQueue.queue = priority;
            }
        }

        internal void Clear()
        {
            // Dropping the cached components turns any later SetPriority call on this area into a
            // no-op.
            setRenderQueue = null;
            diffuseRenderQueue = null;
            FortAreaRoot.FindChild("diffuse").GetComponent<FortAreaDiffuse>().ResetInit();
            ResourcePoolManager.Instance.ReturnObjectToPool(FortAreaRoot.gameObject);
        }

        private void CreateFortArea()
        {   
            GameObject go = ResourcePoolManager.Instance.GetObjectFromPool("Prefabs/World/fortArea");
            FortAreaRoot = go.transform;
            FortAreaRoot.SetParent(AllianceFortAreaManager.Instance.FortAreaRoot, false);
            setRenderQueue = FortAreaRoot.GetComponent<SetRenderQueue>();
            diffuseRenderQueue = FortAreaRoot.FindChild("diffuse").GetComponent<SetRenderQueue>();
        }

        internal void UpdateColor()
        {
            if (AllianceID == AllianceFortAreaManager.Instance.UserAllianceID)
            {
                setRenderQueue.color = MineColor;
                diffuseRenderQueue.color = MineColor;
            }
            else
            {
                setRenderQueue.color = OtherColor;
                diffuseRenderQueue.color = OtherColor;
            }
        }

        public int UID { get; private set; }
        public uint BuildTimeStamp { get; private set; }
        public Vector3 CellPos { get; private set; }
        public int Size { get; private set; }
        public Transform FortAreaRoot { get; private set; }
        public int AllianceID { get; private set; }

        public int CompareTo(AllianceFortArea other)
        {
            if (BuildTimeStamp == other.BuildTimeStamp)
            {
                // Equal timestamps fall back to UID, so no two distinct areas compare equal and
                // the sort order is the same every time; earlier timestamps sort first and get
                // lower queue values.
                return UID - other.UID;
            }
            else
            {
                // The unsigned difference is cast to int: for example, 100 - 105 wraps to
                // 4294967291, which casts to -5.
                return (int)(BuildTimeStamp - other.BuildTimeStamp);
            }
        }

        private SetRenderQueue setRenderQueue;
        private SetRenderQueue diffuseRenderQueue;
    }    
}
