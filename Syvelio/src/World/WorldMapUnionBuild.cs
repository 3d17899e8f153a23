/*
 * Places a map building from a Lua table. init reads the owner and the world x and z, builds a
 * UnionBuild cell whose position is written back to worldPos, then moves the game object to that
 * position. The other overrides do nothing.
 */
using UnityEngine;
using Syvelio;
using LuaInterface;

namespace World
{
    public class WorldMapUnionBuild : WorldMapEntity
    {
        public uint owner;
        public Vector3 worldPos;

        public void init(LuaTable data)
        {
            // A null table leaves every field unset, and no cell info is created.
            if (data == null)
            {
                return;
            }

            this.owner = uint.Parse(data["owner"].ToString());
            float x = float.Parse(data["x"].ToString());
            float z = float.Parse(data["z"].ToString());
            worldPos = new Vector3(x, 0, z);
            // Must run before the next line, which reads the CellInfo created here.
            this.initCellInfo();
            gameObject.transform.position = this.CellInfo.WorldPos;
        }

        public override void initInfo(EntityData info)
        {
        }

        public override void initCellInfo()
        {
            this.CellInfo = new WorldCellInfo();

            this.CellInfo.SetWorldCellType(WorldCellInfo.WorldCellType.UnionBuild);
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
