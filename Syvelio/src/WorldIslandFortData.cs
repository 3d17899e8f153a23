/*
 * Entity data for island forts and thrones. WorldIslandFortData reads the area ID and fort type
 * from its Lua table on update, returns the type as its identity, and computes its world position
 * from cellX and cellY. WorldThroneEntityData makes update, updateInfo and setPos do nothing.
 */
using UnityEngine;
using LuaInterface;
using World;
/// <summary>
/// 岛屿类，底层提供领地统一编号，根据该编号加载对应模型
/// </summary>
public class WorldIslandFortData : WorldHomeData
{
    private uint islandFortType;

    public WorldIslandFortData(LuaTable info)
        : base(info)
    { }

    public override void update(LuaTable info)
    {
        base.update(info);
        // A missing or non-numeric areaid or tid throws here.
        this.areaID = int.Parse(this.dataTable["areaid"].ToString());
        this.islandFortType = uint.Parse(this.dataTable["tid"].ToString());
    }

    //底层没有提供位置信息，所以必须自己计算
    public override void setPos()
    {
        object objX = this.dataTable["cellX"];
        object objY = this.dataTable["cellY"];
        string strX = "0"; string strY = "0";
        if (objX != null)
        {
            strX = objX.ToString();
        }
        if (objY != null)
        {
            strY = objY.ToString();
        }

        float x = 0, z = 0;
        // A missing or unparsable cell value falls back to 0, e.g. no cellY gives z = 0; the
        // position is then scaled from logic units to world units.
        float.TryParse(strX, out x); float.TryParse(strY, out z);
        this.pos = new UnityEngine.Vector3(x, 0, z);
        /* 这里如果要获取世界坐标，必须乘以逻辑坐标到世界坐标的比值。 */
        this.pos *= (float)WorldSceneModel.LogicToWorldRatio;
    }

    public override uint getIdentity()
    {
        return this.islandFortType;
    }
}

/// <summary>
/// 王座、领界圣坛的xml单独配置，类WorldIslandFortData将他们从底层数据中剔除
/// </summary>
public class WorldThroneEntityData : EntityData
{
    public WorldThroneEntityData(LuaTable info) : base(info)
    { }

    public override void updateInfo(LuaTable info) { }

    public override void update(LuaTable info) { }

    public override void setPos() { }
}
