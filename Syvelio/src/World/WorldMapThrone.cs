/*
 * Places the throne on the world map and hands out its game objects. WorldMapThrone.init scales a
 * logic cell position into world space and moves the transform there. It then feeds placeholder
 * entity data with id 0 to initInfo and builds a Throne cell, whose position is read back into
 * worldPos. WorldMapThroneFactory holds the throne, a root object and towers keyed by direction,
 * and returns their game objects or null when one is absent.
 */
using UnityEngine;
using Syvelio;
using LuaInterface;

namespace World
{
    public class WorldMapThrone : WorldMapEntity
    {
        public Vector3 worldPos;
        public int direction;

        private WorldThroneEntityData entityData;

        public void init(int id, Vector3 cellPos)
        {
            this._id = (uint)id;
            // Example: a cell position of (3, 0, 4) with a ratio of 10 gives (30, 0, 40). The
            // transform gets this value before initCellInfo reads back the cell's position.
            this.worldPos = cellPos * (float)WorldSceneModel.LogicToWorldRatio;
            this.transform.position = worldPos;
            entityData = new WorldThroneEntityData(null);
            entityData.id = 0;
            this.initInfo(entityData);
            this.initCellInfo();
        }

        public override void initCellInfo()
        {
            // Reuses an existing cell info, so repeated calls keep one instance.
            if(this.CellInfo == null)
            {
               this.CellInfo = new WorldCellInfo();
            }

            this.CellInfo.SetWorldCellType(WorldCellInfo.WorldCellType.Throne);            
            this.CellInfo.SetPos(this.worldPos, true);
            this.worldPos = this.CellInfo.WorldPos;
        }

        public override void updateInfo(EntityData info)
        {
        }
        
        public override void createLuaObj()
        {
        }

        public override void loalModel()
        {
        }

        public override void setPosition(Vector3 pos)
        {
        }

        public override void select(bool active)
        {
        }
    }

    public class WorldMapThroneFactory : MonoBehaviour
    {
        protected GameObject m_throneRoot;
        protected WorldMapThrone m_worldMapThrone;
        protected System.Collections.Generic.Dictionary<int, WorldMapThroneTower> ThroneTowers = new System.Collections.Generic.Dictionary<int, WorldMapThroneTower>();
        protected LuaTable ThroneLuaTable;

        public void init()
        {
        }

        public void createThrone(LuaTable data)
        {
        }     

        public GameObject getThroneGo()
        {           
            if (m_worldMapThrone != null)
            {
                return m_worldMapThrone.gameObject;
            }

            return null;
        }

        public GameObject getThroneParentGo()
        {
            if (m_worldMapThrone != null)
            {
                // Assumes the throne has a parent transform; at the scene root, parent is null and
                // this line throws.
                return m_worldMapThrone.gameObject.transform.parent.gameObject;
            }

            return null;
        }

        public GameObject getThroneTowerGo(int dir)
        {
            if (ThroneTowers.ContainsKey(dir))
            {
                return ThroneTowers[dir].gameObject;
            }

            return null;
        }

        /// <summary>
        /// Afterwards getThroneGo and getThroneParentGo return null, while the tower dictionary and
        /// the Lua table keep their contents.
        /// </summary>
        public void clear()
        {            
            m_throneRoot = null;
            m_worldMapThrone = null;
        }
    }
}
