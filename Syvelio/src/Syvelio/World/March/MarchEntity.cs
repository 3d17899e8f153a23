/*
 * Drives one march on the world map. InitEntity reads endpoints from the Lua march table and
 * creates the cell info, the army column and the track road; UpdateEntity reapplies newer server
 * data. UpdateMarch is polled to move the army and to launch, fly and retire missiles within a
 * window of remaining time. IsDone decides when the entity may be removed, but for marches that
 * can turn around it first clears missiles and starts the turnaround instead. The missile,
 * strike-back and turnaround abilities come from the last two digits of marchType, masked by the
 * MarchConfig switches.
 */
using System;
using System.Collections.Generic;
using Syvelio.Common;
using UnityEngine;
using Syvelio.World.March;
using LuaInterface;
using World;

namespace Syvelio.World.March
{
    public partial class MarchEntity : WorldMapEntity
    {
        public string UID { get; private set; }

        public uint CharID { get; private set; } //拥有者拥有者

        public MarchArmy Army { get; private set; }

        public MarchTrackRoad TrackRoad { get; private set; }

        //使用世界坐标系
        public Vector3 Start { get; private set; }
        public Vector3 End { get; private set; }
        /// <summary>
        /// Unit vector from Start to End; the army's end point is pulled back from End along it.
        /// </summary>
        public Vector3 Direction { get; private set; }

        /// <summary>
        /// Parent for missile objects, placed ArmyHeight above the entity.
        /// </summary>
        public Transform MissileRoot { get; private set; }

        /// <summary>
        /// Records which sound types have already been triggered, so each one plays at most once
        /// until Clear empties the record.
        /// </summary>
        private Dictionary<MarchSound.TypeEnum, bool> soundStateDic;

        private List<MarchSound.TypeEnum> nowPlaySoundTypeList;

        public bool MarchTypeCanLaunchMissile { get; private set; }
        public bool MarchTypeCanStrikeBack { get; private set; }
        public bool MarchTypeCanTurnAround { get; private set; }

        /// <summary>
        /// True when marchFlag is 2, in which case Start and End are swapped; UpdateEntity and
        /// DelayUpdateArmy also toggle it around a turnaround.
        /// </summary>
        public bool IsReturn { get; private set; }
        public LuaTable m_armyData { get; private set; }

        public bool IsSelect { get; private set; }

        public bool IsActive { get; private set; }

        /// <summary>
        /// Start is set by the first volley, and End is set when missiles are retired after the
        /// launch window closes; together they pick the fire start or fire end sound.
        /// </summary>
        public bool IsEverMissileStart { get; private set; }
        public bool IsEverMissileEnd { get; private set; }

        /// <summary>
        /// Real time of the last volley. It starts at 0, so the first volley inside the window
        /// fires only if LaunchInterval has passed since startup.
        /// </summary>
        private float lastLaunchTime;

        /// <summary>
        /// Order matters: ProcPosParams must set the endpoints before the army and road use them,
        /// and Army.Attach must run before InitArmy.
        /// </summary>
        public void InitEntity(string uid, LuaTable marchData)
        {
            IsActive = true;
            cachedGameObject.SetActive(true);
            UID = uid;
            CharID = Convert.ToUInt32(marchData["attID"]);
            m_armyData = marchData;

            var missileRootGo = new GameObject("MissileRoot");
            MissileRoot = missileRootGo.transform;
            MissileRoot.SetParent(cachedTransform, false);
            MissileRoot.localPosition = new Vector3(0, MarchConfig.Instance.ArmyHeight, 0);

            IsEverMissileStart = false;
            IsEverMissileEnd = false;

            soundStateDic = new Dictionary<MarchSound.TypeEnum, bool>();
            nowPlaySoundTypeList = new List<MarchSound.TypeEnum>();

            ProcPosParams(marchData);

            InitCellInfo();

            Army = new MarchArmy();
            Army.Attach(this);
            // The army's end point is End moved back by one LogicToWorldRatio along Direction; the
            // track road still uses the full End.
            Army.InitArmy(Start, End - Direction * WorldSceneModel.LogicToWorldRatio * 1, marchData);

            TrackRoad = new MarchTrackRoad();
            TrackRoad.Attach(this);
            TrackRoad.InitTrackRoad(Start, End, marchData);
        }

        /// <summary>
        /// ProcPosParams has just set IsReturn from the new data. When that is a return leg of a
        /// type that can turn around, the road updates at once but the army update waits
        /// MarchTurnAroundDelayTime through Invoke. IsReturn is cleared in the meantime and set
        /// again by DelayUpdateArmy.
        /// </summary>
        public void UpdateEntity(LuaTable marchData)
        {
            m_armyData = marchData;
            ProcPosParams(marchData);
            if (TrackRoad != null)
            {
                TrackRoad.UpdateTrackRoad(Start, End, marchData);
            }
            if (IsReturn && MarchTypeCanTurnAround)
            {
                IsReturn = false;
                Invoke("DelayUpdateArmy", MarchConfig.Instance.MarchTurnAroundDelayTime);
            }
            else
            {
                if (Army != null)
                {
                    Army.UpdateArmy(Start, End - Direction * WorldSceneModel.LogicToWorldRatio * 1, m_armyData);
                }
            }
            UpdateMarch();
        }

        /// <summary>
        /// Called by name through Invoke. It uses the stored m_armyData, which may be newer than
        /// the data that scheduled it.
        /// </summary>
        private void DelayUpdateArmy()
        {
            IsReturn = true;
            if (Army != null)
            {
                Army.UpdateArmy(Start, End - Direction * WorldSceneModel.LogicToWorldRatio * 1, m_armyData);
            }    
        }

        public void UpdateMarch()
        {
            if (Army != null)
            {
                Army.UpdateMarch();
            }

            UpdateMissileState();

            if (IsSelect)
            {
                // While the entity is selected, the camera follows the army root, offset by
                // UnitOffset scaled to world units.
                WorldSceneManager.instance.focusTarget(Army.ArmyRoot.position - WorldCellInfo.UnitOffset * WorldSceneModel.LogicToWorldRatio, false);
            }
        }

        /// <summary>
        /// Volleys fire only while LeftTime is in (LaunchTimeMin, LaunchTimeMax] and at least
        /// LaunchInterval real seconds apart. With the defaults 1, 5 and 3, a march fires with 5 s
        /// left and again just under 2 s left.
        /// </summary>
        private void UpdateMissileState()
        {
            if (!CanLaunchMissile())
            {
                return;
            }

            var leftTime = Army.LeftTime;
            var canFireNewMissile = true;
			if (leftTime <= MarchConfig.Instance.LaunchTimeMax && leftTime > MarchConfig.Instance.LaunchTimeMin)
			{
				if (Time.realtimeSinceStartup - lastLaunchTime > MarchConfig.Instance.LaunchInterval)
				{
					lastLaunchTime = Time.realtimeSinceStartup;

					LaunchMissile();

					if (CanLaunchStrikeBackMissile())
					{
						LaunchStrikeBackMissile();
					}
				}
			} else if (leftTime <= MarchConfig.Instance.LaunchTimeMin){
				canFireNewMissile = false;
			}

            // Missiles already launched keep flying every frame, even outside the window, until
            // each one reports done.
            if (missiles.Count == 0)
                return;
            for (int i = 0; i < missiles.Count; ++i)
            {
                missiles[i].UpdateFly();
            }

            // Done missiles are cleared before they are removed from the list.
            missiles.RemoveAll(missile =>
            {
                if (missile.IsDone())
                {
                    missile.Clear();
                }
                if (canFireNewMissile == false)
                {
                    IsEverMissileEnd = true;
                }
                return missile.IsDone();
            });
        }

        private List<MarchMissile> missiles = new List<MarchMissile>();

        private bool CanLaunchMissile()
        {
            // Return legs never launch.
            return !IsReturn && MarchTypeCanLaunchMissile;
        }
        
        /// <summary>
        /// Fires LaunchCount missiles from the army root toward End, cycling through
        /// MissileTypeList: four missiles over types [A, B] give A, B, A, B. The list must not be
        /// empty, because the index is taken modulo its count.
        /// </summary>
        private void LaunchMissile()
        {
            IsEverMissileStart = true;
            for (int i = 0; i < MarchConfig.Instance.LaunchCount; ++i)
            {
                var start = Army.ArmyRoot.position;
                var missileType = Army.MissileTypeList[i % Army.MissileTypeList.Count];
                var missile = MarchMissile.CreateMissile(missileType, start, End, MissileRoot);
                missiles.Add(missile);
            }
        }
        
        private bool CanLaunchStrikeBackMissile()
        {
            return !IsReturn && MarchTypeCanStrikeBack;
        }

        /// <summary>
        /// Uses the same count and type cycling as LaunchMissile, but passes End and the army root
        /// transform to the strike-back factory.
        /// </summary>
        private void LaunchStrikeBackMissile()
        {
            for (int i = 0; i < MarchConfig.Instance.LaunchCount; ++i)
            {
                var end = End;
                var missileType = Army.MissileTypeList[i % Army.MissileTypeList.Count];
                var missile = MarchStrikeBackMissile.CreateStrikeBackMissile(missileType, end, Army.ArmyRoot, MissileRoot);
                missiles.Add(missile);
            }
        }

        /// <summary>
        /// A turnaround type on its outbound leg never reports done. When its time runs out, Clear
        /// runs (which keeps the GameObject, because IsReturn is false) and the turnaround starts
        /// once; removal waits for the return leg to end.
        /// </summary>
        public bool IsDone()
        {
            if (Army == null)
                return true;

            if (MarchTypeCanTurnAround)
            {
                if (IsReturn)
                {
                    return Army.LeftTime <= 0;
                }

                if (Army.LeftTime <= 0 && !Army.IsTurnAround)
                {
                    Clear();
                    Army.TriggerTurnAround(true);
                }

                return false;
            }
            else
            {
                return Army.LeftTime <= 0;
            }
        }

        /// <summary>
        /// Restores the selection state first when this entity's cell is the current one. The
        /// GameObject is destroyed only on a return leg or for a type that cannot turn around, so
        /// an outbound turnaround march survives this call.
        /// </summary>
        public override void Clear()
        {
            if ((object)WorldCellManager.Instance.CurrentCellInfo == (object)this.CellInfo)
            {
                WorldCellManager.Instance.ToggleSelectState(true);
            }

            for (int i = 0; i < missiles.Count; ++i)
            {
                missiles[i].Clear();
            }
            missiles.Clear();

            if (IsReturn || !MarchTypeCanTurnAround)
            {
                GameObject.Destroy(cachedGameObject);
            }

            soundStateDic.Clear();
            nowPlaySoundTypeList.Clear();
        }

        private void InitCellInfo(){
            CellInfo = new WorldCellInfo();
            CellInfo.SetWorldCellType(WorldCellInfo.WorldCellType.MovingArmy);
            CellInfo.EntityOwner = this;
        }

        public bool IsCurPlayerMarchEntity()
        {
            if (TrackRoad != null)
            {
                return TrackRoad.TrackType == MarchTrackRoad.TrackTypeEnum.Ally;
            }
            return false;
        }

        public bool IsMarchTypeSpy()
        {
			// Checks whether the last two digits equal 5: 105 and 10405 both count as spy marches
			// here.
			var marchType = Convert.ToInt64(m_armyData["marchType"]);
            var type = (int)marchType % 100;
            return type == 5;
        }

        public bool IsFiringMissile()
        {
            return CanLaunchMissile() && IsEverMissileStart && !IsEverMissileEnd;
        }

        /// <summary>
        /// Rebuilt on every call. A type appears only on the first call that reaches it, because
        /// each type is played once. The returned list is the shared field and is cleared on the
        /// next call.
        /// </summary>
        public List<MarchSound.TypeEnum> GetNowPlaySoundTypeList()
        {
            nowPlaySoundTypeList.Clear();
            if (CanLaunchMissile())
            {
                if (IsEverMissileStart &&!IsEverMissileEnd)
                {
                    AddToNowPlaySoundTypeList(MarchSound.TypeEnum.FireStart);
                }
                else if (IsEverMissileStart && IsEverMissileEnd)
                {
                    AddToNowPlaySoundTypeList(MarchSound.TypeEnum.FireEnd);
                }
            }
            return nowPlaySoundTypeList;
        }

        private void AddToNowPlaySoundTypeList(MarchSound.TypeEnum type)
        {
            var soundState = GetSoundStateFromSoundStateDic(type);
            if (!soundState)
            {
                nowPlaySoundTypeList.Add(type);
                SetSoundStateFromSoundStateDic(type);
                MarchSound.Instance.ProTypeAndPlaySound(type);
            }
        }

        /// <summary>
        /// A type not seen before is registered as not yet played.
        /// </summary>
        private bool GetSoundStateFromSoundStateDic(MarchSound.TypeEnum type)
        {
            if (soundStateDic.ContainsKey(type))
            {
                return soundStateDic[type];
            }
            soundStateDic.Add(type, false);
            return false;
        }

        private void SetSoundStateFromSoundStateDic(MarchSound.TypeEnum type, bool state = true)
        {
            soundStateDic[type] = state;
        }

        /// <summary>
        /// Creates the object under MarchManager's root at the world origin; InitEntity must follow
        /// before any other use.
        /// </summary>
        public static MarchEntity CreateMarchEntity(string uid)
        {
            var go = new GameObject(uid);
            var entity = go.AddComponent<MarchEntity>();
            var tran = go.transform;
            tran.SetParent(TSingleton<MarchManager>.Instance.MarchRoot, false);
            tran.position = Vector3.zero;
            return entity;
        }

        /// <summary>
        /// Converts logic coordinates to world units with LogicToWorldRatio and adds per-type
        /// offsets, using the island variant when islandType is nonzero. The table's islandOffsetY
        /// becomes the z offset.
        /// </summary>
        private void ProcPosParams(LuaTable marchData)
        {
			
			var attX = Convert.ToInt64(marchData["attX"]);
			var attY = Convert.ToInt64(marchData["attY"]);
			var defX = Convert.ToInt64(marchData["defX"]);
			var defY = Convert.ToInt64(marchData["defY"]);
			var marchType = Convert.ToInt64(marchData["marchType"]);
            var islandType = uint.Parse(marchData["islandType"].ToString());
            var islandOffsetX = float.Parse(marchData["islandOffsetX"].ToString());
            var islandOffsetZ = float.Parse(marchData["islandOffsetY"].ToString());
            var marchFlag = Convert.ToInt64(marchData["marchFlag"]);
            var ax = attX * WorldSceneModel.LogicToWorldRatio;
			var ay = attY * WorldSceneModel.LogicToWorldRatio;
			var cx = defX * WorldSceneModel.LogicToWorldRatio;
			var cy = defY * WorldSceneModel.LogicToWorldRatio;
			Vector3 offset1, offset2;
            if (islandType == 0)
            {
                GetOffsetByMarchType(marchType, out offset1, out offset2);
            }
            else
            {
                var islandOffset = new Vector3(islandOffsetX, 0, islandOffsetZ);
                GetIslandOffsetByMarchType(marchType, islandOffset, out offset1, out offset2);
            }
            // The long cast truncates the offsets toward zero: 2.7 adds 2 and -2.7 adds -2.
            ax += (long)offset1.x;
            ay += (long)offset1.z;
            cx += (long)offset2.x;
            cy += (long)offset2.z;

            // A marchFlag of 2 swaps the endpoints, so the march runs from the defender side back
            // to the attacker side.
            if (marchFlag == 2)
            {
                Start = new Vector3(cx, 0, cy);
                End = new Vector3(ax, 0, ay);
                IsReturn = true;
            }
            else
            {
                Start = new Vector3(ax, 0, ay);
                End = new Vector3(cx, 0, cy);
                IsReturn = false;
            }
            Direction = (End - Start).normalized;
            ProcCanLaunchMissile(marchType);
        }

        /// <summary>
        /// Switches on the last two digits of marchType. For case 6, ownerFlag is marchType /
        /// 10000; for example, 1010106 gives 101, which enables missiles and strike-back but not
        /// turnaround.
        /// </summary>
        private void ProcCanLaunchMissile(long marchType)
        {
			switch((int)marchType%100)
			{
				case 0:
				default:
					MarchTypeCanLaunchMissile = false;
					MarchTypeCanStrikeBack = false;
					MarchTypeCanTurnAround = false;
					break;
				case 1:
				case 3:
				case 8:
				case 10:
				case 12:
				case 13:
				case 20:
					MarchTypeCanLaunchMissile = true;
					MarchTypeCanStrikeBack = true;
					MarchTypeCanTurnAround = true;
					break;
				case 6:
                    marchType /= 100;
					var ownerFlag = (int)marchType / 100;//这个是归属标志位，范例：两个两位数形式为 01060001，01为采矿，06为掠夺，00为客户端笛卡尔坐标加偏移(暂开为笛卡尔)，01为我方
					if (ownerFlag == 101)//归属是自己
					{
						MarchTypeCanLaunchMissile = true;
                        MarchTypeCanStrikeBack = true;
                        MarchTypeCanTurnAround = false;
					}
					else
					{
                        MarchTypeCanLaunchMissile = false;
                        MarchTypeCanStrikeBack = false;
                        MarchTypeCanTurnAround = false;
					}
					break;
			}
            // Strike-back and turnaround also need the global switches; missile launching does
            // not.
            MarchTypeCanStrikeBack &= MarchConfig.Instance.EnableStrikeBack;
            MarchTypeCanTurnAround &= MarchConfig.Instance.EnableTurnAround;
        }

        #region WorldMapEntity

        /// <summary>
        /// These overrides do nothing; setup happens in InitEntity and ProcPosParams.
        /// </summary>
        public override void initInfo(EntityData info)
        {
        }

        public override void initCellInfo()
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
        
        /// <summary>
        /// IsSelect makes UpdateMarch keep the camera on the army.
        /// </summary>
        public override void select(bool active)
        {
            base.select(active);
            //影响选中底座显示
            IsSelect = active;
        }


        /// <summary>
        /// Touches the GameObject only when the state actually changes.
        /// </summary>
        public override void setActive(bool active)
        {
            if (IsActive != active)
            {
                IsActive = active;
                cachedGameObject.SetActive(IsActive);
            }
        }

        #endregion
    }
}
