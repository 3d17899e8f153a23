/*
 * World-map entity for an island fort. It creates its Lua-side object through
 * WorldEntityManager.CreateEntity and marks its cell as IslandFort. Once resources load, it keeps
 * the island-number UI object so that after select the number shows only while IsSelected is
 * false.
 */
using UnityEngine;
using LuaInterface;

namespace Syvelio.World.Island
{
    /// <summary>
    /// 世界地图岛屿要塞实体
    /// </summary>
    public class WorldMapIslandFort : WorldMapEntity
    {
        private GameObject islandNumberObj;

        public override void createLuaObj()
        {
            int entityType = (int)data.type;
            uint entityId = data.id;
            object[] results = LuaManager.getInstance().CallFunction("WorldEntityManager.CreateEntity", new object[] { entityType, entityId, this });
            // A call that returns nothing leaves luaObject unchanged.
            if (results != null && results.Length > 0)
            {
                luaObject = results[0] as LuaTable;
            }
        }

        public override void initCellInfo()
        {
            CellInfo.SetWorldCellType(global::World.WorldCellInfo.WorldCellType.IslandFort);
        }

        public override void onAllResLoaded()
        {
            base.onAllResLoaded();
            // The UI object must contain UIS/islandNmuber, because a null result from Find makes
            // the .gameObject access throw.
            islandNumberObj = mUIGo.transform.Find("UIS/islandNmuber").gameObject;
        }

        public override void select(bool active)
        {
            base.select(active);
            if (islandNumberObj)
            {
                //选中时隐藏岛屿编号
                islandNumberObj.SetActive(!IsSelected);
            }
        }
    }
}
