/*
 * Builds and moves the on-map column of unit models for one march. InitArmy creates a root object
 * with a collider under the owning entity, then UpdateArmy runs on every server update: it rereads
 * the march table, retimes the march, rebuilds the models and lays them out along the march line.
 * UpdateMarch is polled afterwards to place the root between Start and End by the share of time
 * elapsed, and it pushes that position into the owner's cell info. Attach must run before
 * InitArmy, because the root is named after the owner and parented to it. The owner reads
 * MissileTypeList built here to choose which missiles to launch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Syvelio.World;
using UnityEngine;
using Syvelio.World.March;
using LuaInterface;
using armyConfig = WorldTrackRoadManager.ArmyConfig;

namespace Syvelio.World.March{
	public class MarchArmy
	{
		public MarchEntity EntityOwner { get; private set; }
		public Transform ArmyRoot { get; private set; }
		/// <summary>
		/// World-space endpoints from the last UpdateArmy; UpdateMarch interpolates between them.
		/// </summary>
		public Vector3 Start { get; private set; }
		public Vector3 End { get; private set; }
		public List<MarchMissile.MissileType> MissileTypeList{ get; private set; }

		private Vector3 armyStart;
		private Vector3 armyEnd;
		/// <summary>
		/// Stays false until SetOrientation has run once, so UpdateMarch leaves the root alone
		/// before the items are laid out.
		/// </summary>
		private bool hasSetOrientation;

		/// <summary>
		/// Times are in server seconds; EndTime comes from a millisecond field divided by 1000. In
		/// the rescaling branches of UpdateTime, StartTime is derived so that EndTime - StartTime
		/// equals TotalTime.
		/// </summary>
		private double StartTime;
		private double EndTime;
		private float TotalTime;
		/// <summary>
		/// Set by TriggerTurnAround and reset by ClearArmyItems, so a turnaround runs at most once
		/// for each set of built items.
		/// </summary>
		public bool IsTurnAround{ get; set; }

		/// <summary>
		/// One model in the column: its transform, the length it takes along the march line
		/// (space), its vertical offset (height) and a type string that selects its fire effect.
		/// </summary>
		private class ArmyItem
		{
			public ArmyItem(string resPath, Transform parent, float space, float height = 0)
			{
				// With a null or empty path no model is loaded and Trans stays null.
				if (!string.IsNullOrEmpty(resPath)) {
					var go = ResourceManager.Instance.loadGameObject(resPath);
					Trans = go.transform;
					Trans.SetParent(parent, false);
				}
				this.space = space;
				this.height = height;
			}

			public Transform Trans { get; set; }

			public float space;
			public float height;

			public string type = string.Empty;
			/// <summary>
			/// Setting the effect's position before calling SetParent with worldPositionStays false
			/// places it at the model's local origin.
			/// </summary>
			public void AddFireEffect()
			{
				var fire = ResourceManager.Instance.loadGameObject(GetFireEffectPath());
				fire.transform.position = Vector3.zero;
				fire.transform.SetParent(Trans, false);
			}

			private string GetFireEffectPath()
			{
				// Items with no type fall back to a fixed effect path; soldier items build the
				// path from their four-character ID prefix.
				if (string.IsNullOrEmpty(type)) {
					return "FX/FX_1070_sunhui";
				} 

				return "FX/FX_" + type + "_sunhui";
			}
		}

		private List<ArmyItem> armyItems = new List<ArmyItem>();
		/// <summary>
		/// Holds only the animators of soldier models; they stay disabled until TriggerTurnAround.
		/// </summary>
		private List<Animator> animatorList = new List<Animator>();

		/// <summary>
		/// Holds the last marchFlag seen. It starts at -1, so the first UpdateArmy counts any other
		/// flag as a change of direction.
		/// </summary>
		private int direction = -1;

		/// <summary>
		/// Floored at 0, so a start time still in the future gives a progress ratio of 0.
		/// </summary>
		private double PastTime
		{
			get
			{
				var now = GameTime.Instance.GetServerTimeEx();
				var past = now - StartTime;
				if (past < 0)
					past = 0;
				return past;
			}
		}

		/// <summary>
		/// Floored at 0, so this value is never negative.
		/// </summary>
		public double LeftTime
		{
			get
			{
				var now = GameTime.Instance.GetServerTimeEx();
				var left = EndTime - now;
				if (left < 0)
					left = 0;
				return left;
			}
		}
		/// <summary>
		/// CreateArmyRoot reads EntityOwner, so Attach has to come first.
		/// </summary>
		public void InitArmy(Vector3 start, Vector3 end, LuaTable marchData)
		{
			CreateArmyRoot();
			UpdateArmy(start, end, marchData);
		}

		public void UpdateArmy(Vector3 start, Vector3 end, LuaTable marchData)
		{
			Start = start;
			End = end;
			var newDirection = Convert.ToInt32(marchData["marchFlag"]);
			var directionChange = false;
			if (direction != newDirection){
				directionChange = true;
			}
			direction = newDirection;

			var newStartTime = Convert.ToDouble(marchData["startTime"]);
			var newEndTime = Convert.ToDouble(marchData["endTimeMS"]) / 1000;
			var newTotalTime = Convert.ToSingle(marchData["totalTime"]);
			UpdateTime(newStartTime, newEndTime, newTotalTime, directionChange);

			// Only x and z come from Start; y keeps the root's current height.
			var armyPos = Start;
			armyPos.y = ArmyRoot.position.y;
			ArmyRoot.position = armyPos;

			// Items are destroyed and recreated on every update and laid out along local forward;
			// SetOrientation then turns the root to face from Start to End.
			ClearArmyItems();
			CreateArmyItems(marchData);
			SetOrientation(Vector3.forward);


			// A KOValue of 2 adds a fire effect to each item that was just created.
			var type = Convert.ToUInt32(marchData ["KOValue"]);
			if (type == 2) {
				AddFireEffects();
			}
		}

		public void AddFireEffects()
		{
			for (int i=0;i<armyItems.Count;i++)
			{
				armyItems[i].AddFireEffect();
			}
		}

		/// <summary>
		/// Keeps the shown progress smooth when the server sends new times. If the previous march
		/// had finished (under 1 ms left), the new values are taken as given. Otherwise TotalTime
		/// is stretched to fit the new end time while the shown ratio is kept. For example, with 30
		/// s of 100 s left (ratio 0.3) and a new end 45 s away, TotalTime becomes 150 and StartTime
		/// becomes end - 150, so progress stays at 0.7.
		/// </summary>
		private void UpdateTime(double newStartTime, double newEndTime, float newTotalTime, bool changeDirection)
		{
			if (LeftTime <= 0.001f)
			{
				// 行军已结束
				StartTime = newStartTime;
				EndTime = newEndTime;
				TotalTime = newTotalTime;
			} else if (changeDirection)
			{
				// 改变方向
				var now = GameTime.Instance.GetServerTimeEx();
				// On a direction change, the fraction already elapsed becomes the fraction still
				// left. With 70 of 100 s elapsed (0.7) and a new end 35 s away, TotalTime becomes
				// 50 and progress restarts at 0.3.
				var pastRatio = PastTime / TotalTime;
				var newLeftTime = newEndTime - now;
				var newTotalTimeD = newLeftTime / pastRatio;
				var newStartTimeD = newEndTime - newTotalTimeD;

				EndTime = newEndTime;
				StartTime = newStartTimeD;
				TotalTime = (float)newTotalTimeD;
			} else
			{
				// 正常更新
				var now = GameTime.Instance.GetServerTimeEx();
				var leftTimeRatio = LeftTime / TotalTime;
				var newLeftTime = newEndTime - now;
				var newTotalTimeD = newLeftTime / leftTimeRatio;
				var newStartTimeD = newEndTime - newTotalTimeD;

				EndTime = newEndTime;
				StartTime = newStartTimeD;
				TotalTime = (float)newTotalTimeD;
			}
		}

		/// <summary>
		/// Polled by the owner. The ratio is clamped to [0,1], so once time runs out the root stays
		/// at End.
		/// </summary>
		public void UpdateMarch()
		{
			if (!hasSetOrientation)
				return;

			if (LeftTime < 0)
				return;

			var ratio = (float)(PastTime / TotalTime);
			ratio = Mathf.Clamp01(ratio);
			Vector3 pos = Start + (End - Start) * ratio;
			pos.y = ArmyRoot.position.y;
			ArmyRoot.position = pos;
			EntityOwner.CellInfo.SetPos(pos,false);
		}

		public void Attach(MarchEntity entity)
		{
			EntityOwner = entity;
		}

		/// <summary>
		/// Also resets IsTurnAround, so the rebuilt items can turn around again.
		/// </summary>
		private void ClearArmyItems()
		{
			for (int j = 0; j < armyItems.Count; j++)
			{
				GameObject.Destroy(armyItems[j].Trans.gameObject);
			}
			armyItems.Clear();
			animatorList.Clear();
			IsTurnAround = false;
		}

		/// <summary>
		/// Runs once per army, and UpdateArmy reuses the root. The collider cube's edge length is
		/// BoxColliderSize.
		/// </summary>
		private void CreateArmyRoot()
		{
			var armyGo = new GameObject("army_" + EntityOwner.UID);
			ArmyRoot = armyGo.transform;
			ArmyRoot.SetParent(EntityOwner.cachedTransform, false);
			ArmyRoot.position = new Vector3(0, MarchConfig.Instance.ArmyHeight, 0);
			var boxCollider = armyGo.AddComponent<BoxCollider>();
			boxCollider.size = new Vector3(1, 1, 1) * MarchConfig.Instance.BoxColliderSize;
			armyGo.layer = 18;
		}

		/// <summary>
		/// Chooses models by marchType. Type 0 gives one resource vehicle. Last two digits of 5
		/// (except 10405) give one spy vehicle. Types 10 and 12 give one monster model with its
		/// level and name written into TextMesh labels. Every other type builds one item per
		/// distinct soldier ID prefix that has a positive count.
		/// </summary>
		private void CreateArmyItems(LuaTable marchData)
		{
			// With no root, nothing is built and MissileTypeList keeps its previous value.
			if (ArmyRoot == null)
			{
				return;
			}
            MissileTypeList = new List<MarchMissile.MissileType>();
			animatorList.Clear();

			var prefabPath = armyConfig.prefabCarPath;

            var armyList = marchData["armyList"] as LuaTable;

            var marchType = int.Parse(marchData["marchType"].ToString());
            var type = marchType % 100;
            var armyInfo = "";
            if (marchType == 0)
            {
                armyInfo = prefabPath + armyConfig.prefabResourceCar;
                var armyItem = new ArmyItem(armyInfo, ArmyRoot, armyConfig.resourceSize);
                armyItems.Add(armyItem);
            }
			else if (type == 5 && marchType != 15 && marchType != 10405)//侦查部队
            {
                armyInfo = prefabPath + armyConfig.prefabSpyCar;
                var armyItem = new ArmyItem(armyInfo, ArmyRoot, armyConfig.spySize);
                armyItems.Add(armyItem);
            }
			else if (marchType == 10)
			{
				//黎明要塞
				armyInfo = marchData["monsterSeigePrefabPath"].ToString();
				var name = marchData["SCName"].ToString();
				var lv = marchData["SCLv"].ToString();
				var armyItem = new ArmyItem(armyInfo, ArmyRoot, armyConfig.resourceSize);
				
				// The monster prefab has to contain these child paths for its labels to be filled.
				var _tmLevel = armyItem.Trans.FindChild("ui/UI_Root/UIS/BaseInfo/LvBg/Lv").GetComponent<TextMesh>();
				var _tmName = armyItem.Trans.FindChild("ui/UI_Root/UIS/BaseInfo/Name").GetComponent<TextMesh>();

				_tmLevel.text = lv;
				_tmName.text = name;
				
				GameObject cardGo = armyItem.Trans.FindChild("ui").gameObject;
				cardGo.AddComponent<MonsterWarArmyCard>();
				armyItems.Add(armyItem);
				
				// Monster marches get exactly one missile type, so the owner launches that type
				// for every missile.
				MissileTypeList.Add(MarchMissile.MissileType.M1072);
			}
			else if (marchType == 12)
			{
				//有机生物
				armyInfo = marchData["monsterPrefabPath"].ToString();
				var armyItem = new ArmyItem(armyInfo, ArmyRoot, armyConfig.resourceSize);

				var _tmLevel = armyItem.Trans.FindChild("ui/UI_Root/UIS/BaseInfo/LvBg/Lv").GetComponent<TextMesh>();
				var _tmName = armyItem.Trans.FindChild("ui/UI_Root/UIS/BaseInfo/Name").GetComponent<TextMesh>();

				_tmLevel.text = marchData["monsterLevel"].ToString();
				_tmName.text = marchData["attName"].ToString();

				GameObject cardGo = armyItem.Trans.FindChild("ui").gameObject;
				cardGo.AddComponent<MonsterWarArmyCard>();
				armyItems.Add(armyItem);

				MissileTypeList.Add(MarchMissile.MissileType.M1072);
			}
			else
			{
                // 导弹类型列表
                List<string> missileSoldierIDList = new List<string>();

                var table = armyList.ToDictTable();
                foreach (DictionaryEntry entry in table)
                {
                    var item = entry.Value as LuaTable;
                    var armyID = item["armyID"].ToString();
                    // Entries that share the first four characters of armyID become a single item.
                    // For example, IDs 107201 and 107205 both give 1072, and only the first of
                    // them with a positive count is kept.
                    var missileSoldierID = armyID.Substring(0, 4);

                    int armyCount = int.Parse(item["armyCount"].ToString());
                    if (armyCount <= 0)
                    {
                        continue;
                    }

                    if (missileSoldierIDList.Contains(missileSoldierID))
                    {
                        continue;
                    }

                    int soldierID = int.Parse(missileSoldierID);
                    if (EntityOwner.MarchTypeCanLaunchMissile)
                    {
                        // The enum value is the prefix minus 1070, so 1072 gives 2. Types are
                        // added only when the owner's march type can launch missiles, so the list
                        // can stay empty.
                        var missileType = (MarchMissile.MissileType)(soldierID - 1070);
                        MissileTypeList.Add(missileType);
                    }

                    missileSoldierIDList.Add(missileSoldierID);

                    armyInfo = prefabPath + missileSoldierID;
                    var size = armyConfig.getArmySize(soldierID);
                    var height = armyConfig.getArmyHeight(soldierID);
                    var armyItem = new ArmyItem(armyInfo, ArmyRoot, size, height);
					armyItem.type = missileSoldierID;
                    armyItems.Add(armyItem);

                    // Animators start disabled, so the models stay still until TriggerTurnAround
                    // enables them.
                    var animator = armyItem.Trans.GetComponent<Animator>();
                    if (animator != null)
                    {
                        animator.enabled = false;
                        animatorList.Add(animator);
                    }
                }
                table.Dispose();
            }
		}

		/// <summary>
		/// Returns the first item's type. It is empty when there are no items or when the first
		/// item came from a non-soldier branch.
		/// </summary>
		public string GetArmyType()
		{
			string type = string.Empty;
			
			if(armyItems.Count>0)
			{
				type = armyItems[0].type;
			}

			return type;
		}

		/// <summary>
		/// Lays the items in a line along forward, centred on the root. Placement runs from the
		/// last item to the first, each at the centre of its slot. For example, spaces [2, 4] give
		/// a length of 6 and rowStart -3: item 1 lands at -1 (covering -3..1) and item 0 at 2
		/// (covering 1..3), so the first item is at the front.
		/// </summary>
		public void SetOrientation(Vector3 orientation)
		{
			var forward = orientation.normalized;

			float rowWidth = WorldTrackRoadManager.ArmyConfig.rowWidth;
			// 计算长度
			float rowLen = 0;
			for (int i = 0; i < armyItems.Count; ++i)
			{
				var item = armyItems[i];
				rowLen += item.space;
			}
			armyStart = Start + forward * rowLen / 3;
			armyEnd = End + forward * rowLen / 2;

			float rowStart = 0f - rowLen / 2;

			for (int i = armyItems.Count - 1; i >= 0; --i)
			{
				var item = armyItems[i];
				rowStart += item.space;
				item.Trans.localPosition = forward * (rowStart - item.space / 2);
				// The y value is replaced with the item's own height.
				item.Trans.localPosition = new Vector3(item.Trans.localPosition.x,item.height,item.Trans.localPosition.z);
			}
			// The local layout uses forward, and this rotation aims local forward from Start to
			// End, which is why UpdateArmy passes Vector3.forward.
			ArmyRoot.rotation = Quaternion.LookRotation(End - Start);
			hasSetOrientation = true;
		}

		/// <summary>
		/// Sets every soldier animator to active only once; later calls do nothing until
		/// ClearArmyItems resets the flag. The flag is set even when active is false.
		/// </summary>
		public void TriggerTurnAround(bool active)
		{
			if (IsTurnAround)
				return;
			for (int i = 0; i < animatorList.Count; i++)
			{
				animatorList[i].enabled = active;
			}
			IsTurnAround = true;
		}
	}
}
