/*
 * Places a throne tower. init scales a logic cell position into world space and builds placeholder
 * data carrying towerId. initCellInfo then passes that data to the base initInfo and builds a
 * ProtectTower cell owned by this tower, storing the cell's display position back in worldPos.
 */
using UnityEngine;
using Syvelio;
using LuaInterface;

public class WorldMapThroneTower : WorldMapEntity
{
    public int direction;
    public int towerId;
    public Vector3 worldPos;
    private WorldThroneEntityData entityData;

    public void init(int id, Vector3 cellPos)
    {
        this._id = (uint)id;
        this.worldPos = cellPos * (float)WorldSceneModel.LogicToWorldRatio;
        entityData = new WorldThroneEntityData(null);
        // towerId must be set before init; otherwise the data id is 0.
        entityData.id = (uint)towerId;
        this.initCellInfo();
    }

    public override void initCellInfo()
    {

        base.initInfo(this.entityData);

        if (this.CellInfo == null)
        {
            this.CellInfo = new World.WorldCellInfo();
        }

        this.CellInfo.SetWorldCellType(World.WorldCellInfo.WorldCellType.ProtectTower);
        this.CellInfo.SetPos(worldPos, true);
        this.CellInfo.EntityOwner = this;
        this.worldPos = this.CellInfo.DisplayPos;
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
