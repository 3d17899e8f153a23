/*
 * Creates the Lua object for an underground palace entity from its type and id, keeps the first
 * return value as a LuaTable, and marks its cell as eUndergroundPalace.
 */
using UnityEngine;
using Syvelio;
using LuaInterface;

public class WorldMapUndergroundPalace : WorldMapEntity
{
    public override void createLuaObj()
    {
        int dataType = (int)this.data.type;
        uint id = this.data.id;
        object[] obj = LuaManager.getInstance().CallFunction(
            "WorldEntityManager.CreateEntity",
            new object[] { dataType, id, this }
            );

        if (obj != null && obj.Length > 0)
        {
            this.luaObject = obj[0] as LuaTable;
        }
    }

    public override void initCellInfo()
    {
        this.CellInfo.SetWorldCellType(World.WorldCellInfo.WorldCellType.eUndergroundPalace);
    }
}
