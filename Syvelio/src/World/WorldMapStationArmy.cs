/*
 * Builds a map marker for a stationed army from a Lua table. InitStationArmy reads the owner,
 * logic coordinates, id and name, scales the coordinates into world space and keeps the table,
 * then calls initCellInfo. initCellInfo creates an Army cell and writes the cell's position back
 * into worldPos. The other overrides are empty, so model loading, Lua object creation, positioning
 * and selection do nothing here.
 */
using UnityEngine;
using Syvelio;
using LuaInterface;

namespace World
{
    public class WorldMapStationArmy : WorldMapEntity
    {
        public uint owner;
        public Vector3 worldPos;
        public string uniqueid;
        public string attName;
        public LuaTable m_armyData;

        public void InitStationArmy(LuaTable data)
        {
            if (data == null)
            {
                return;
            }

            this.owner = uint.Parse(data["attID"].ToString());
            // uint.Parse throws on negative or non-numeric text such as "-3". Each coordinate is
            // widened to long before scaling, so the multiply is not done in uint.
            uint defX = uint.Parse(data["defX"].ToString());
            uint defY = uint.Parse(data["defY"].ToString());
            this.worldPos = new Vector3(
                (long)defX * WorldSceneModel.LogicToWorldRatio,
                0,
                (long)defY * WorldSceneModel.LogicToWorldRatio);
            this.uniqueid = data["uniqueID"].ToString();
            this.attName = data["attName"].ToString();
            m_armyData = data;
            this.initCellInfo();
        }

        public override void initInfo(EntityData info)
        {
        }

        public override void initCellInfo()
        {
            this.CellInfo = new WorldCellInfo();

            this.CellInfo.SetWorldCellType(WorldCellInfo.WorldCellType.Army);
            this.CellInfo.SetPos(worldPos, true);
            this.CellInfo.EntityOwner = this;

            this.worldPos = this.CellInfo.WorldPos;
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
}
