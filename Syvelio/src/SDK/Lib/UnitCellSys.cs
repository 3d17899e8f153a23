/*
 * Tracks which map grid cells are occupied, keyed by x cell index and then z cell index, and
 * creates cells only when they are marked occupied. Queries and setters accept cell indices,
 * Vector2 or Vector3 positions, world positions converted through WorldCellManager, or area-local
 * positions offset by the area's bottom-left origin from the current scene model. Entities of type
 * Home or eAllianceFortress occupy a 2x2 block starting at their cell, and other entities occupy
 * one cell.
 */
using UnityEngine;
using System.Collections.Generic;
using Syvelio.Util;
using World;
using LuaInterface;


namespace SDK.Lib
{
	/// <summary>
	/// Holds a single occupancy flag, and a new cell starts unoccupied.
	/// </summary>
	public class UnitCell
	{
		protected bool m_isOccupy;


		public UnitCell()
		{
			m_isOccupy = false;
		}

		public void setOccupy(bool occpy)
		{
			m_isOccupy = occpy;
		}

		public bool getOccupy()
		{
			return m_isOccupy;
		}
	}

	public class UnitCellSys
	{
		//xId --> (zId --> UnitCell) dic
		protected Dictionary<uint, Dictionary<uint, UnitCell>> m_Idx2CellDic;

		public UnitCellSys()
		{
			m_Idx2CellDic = new Dictionary<uint, Dictionary<uint, UnitCell>>();
		}

		public void clear()
		{
			// Resets the flags but keeps every created cell and inner dictionary, so later lookups
			// still find the entries.
			foreach (var x2Cell in m_Idx2CellDic.Values)
			{
				foreach (var unitCell in x2Cell.Values)
				{
					unitCell.setOccupy(false);
				}
			}
		}

		public bool isUnitCellOccupy(uint cellX, uint cellZ)
		{
			// The short-circuit order avoids KeyNotFoundException, and a cell that was never
			// created counts as free.
			return m_Idx2CellDic.ContainsKey(cellX) 
				&& m_Idx2CellDic[cellX].ContainsKey(cellZ) 
				&& m_Idx2CellDic[cellX][cellZ].getOccupy();
		}

		public bool isUnitCellOccupy(Vector2 pos)
		{
			// Casting truncates the fraction, so (3.7, 2.2) checks cell (3, 2).
			return isUnitCellOccupy((uint)pos.x, (uint)pos.y);
		}

		public bool isUnitCellOccupy(Vector3 pos)
		{
			// Uses x and z as the grid plane and ignores height y.
			return isUnitCellOccupy((uint)pos.x, (uint)pos.z);
		}

		//触摸方式需要获取关联的unitCell
		public bool isUnitCellOccupyWorld(float worldPosX, float worldPosZ)
		{
			Vector2 cellPos = WorldCellManager.WorldPosToCellPos(new Vector2(worldPosX, worldPosZ));
			return isUnitCellOccupy(cellPos);
		}

		//触摸方式需要获取关联的unitCell
		public bool isUnitCellOccupy(uint areaID, float areaPosX, float areaPosZ)
		{
			// Adds the area's bottom-left corner to the area-local position to get a world
			// position, so local (2, 3) in an area at (100, 0, 50) becomes world (102, 53).
			Vector3 areaPos = new Vector3(areaPosX, 0f, areaPosZ);
			WorldSceneModel sceneModel = WorldSceneManager.instance.sceneModel;
            Vector3 areaBLPos = sceneModel.getAreaBLPos(areaID);
            areaPos += areaBLPos;

            return isUnitCellOccupyWorld(areaPos.x, areaPos.z);
		}

		/// <summary>
		/// occupy defaults to false, so a call with only coordinates clears the cell.
		/// </summary>
		public void setUnitCellOccupy(uint x, uint y, bool occupy = false)
		{
			// Marking a cell occupied creates any missing inner dictionary and cell on demand,
			// while clearing never creates entries.
			if (occupy)
			{
				if (!m_Idx2CellDic.ContainsKey(x))
				{
					m_Idx2CellDic[x] = new Dictionary<uint, UnitCell>();
				}
				if (!m_Idx2CellDic[x].ContainsKey(y))
				{
					m_Idx2CellDic[x][y] = new UnitCell();
				}

				// A cell that is already occupied is left unchanged and an error is logged
				// instead.
				if (!m_Idx2CellDic[x][y].getOccupy())
				{
					m_Idx2CellDic[x][y].setOccupy(occupy);
				}
				else
				{
					Syvelio.Util.Logger.Log("Error Error Error Error");
				}

			}
			else if (m_Idx2CellDic.ContainsKey(x) && m_Idx2CellDic[x].ContainsKey(y))
			{
				m_Idx2CellDic[x][y].setOccupy(occupy);
			}
		}

		public void setUnitCellOccupy(Vector2 pos, bool occupy = false)
		{
			setUnitCellOccupy((uint)pos.x, (uint)pos.y, occupy);
		}

		//触碰方式占用(客户端测试用)
		public void setUnitCellOccupy(uint areaID, float areaPosX, float areaPosZ, bool occupy = false)
		{
			Vector3 areaPos = new Vector3(areaPosX, 0f, areaPosZ);
			WorldSceneModel sceneModel = WorldSceneManager.instance.sceneModel;

			Vector3 areaBLPos = sceneModel.getAreaBLPos(areaID);
			areaPos += areaBLPos;

			setUnitCellOccupyWorld(areaPos.x, areaPos.z, occupy);
		}

		//触碰方式占用(客户端测试用)
		public void setUnitCellOccupyWorld(float worldPosX, float worldPosZ, bool occupy = false)
		{
			Vector2 cellPos = WorldCellManager.WorldPosToCellPos(new Vector2(worldPosX, worldPosZ));
			setUnitCellOccupy(cellPos, occupy);
		}

		//是否被占用
		public void isRectAreaUnitCellOccupy(Vector2 cellPos, uint size)
		{
		}

		//设置
		public void setOccupyEntity(WorldMapEntity render)
		{
			// Marks the root cell at CellPos x and z, and the 2x2 case adds +1 in x, in z and in
			// both, so (10, 20) also marks (11, 20), (10, 21) and (11, 21).
			setUnitCellOccupy((uint)render.CellInfo.CellPos.x, (uint)render.CellInfo.CellPos.z, true);

			if (render.data.type == WorldEntityType.Home || render.data.type == WorldEntityType.eAllianceFortress)
			{
				setUnitCellOccupy((uint)(render.CellInfo.CellPos.x + 1), (uint)render.CellInfo.CellPos.z, true);
				setUnitCellOccupy((uint)render.CellInfo.CellPos.x, (uint)(render.CellInfo.CellPos.z + 1), true);
				setUnitCellOccupy((uint)(render.CellInfo.CellPos.x + 1), (uint)(render.CellInfo.CellPos.z + 1), true);
			}
		}

		//(客户端测试用)
		public void clearOccupyEntity(WorldMapEntity render)
		{
			// Mirrors setOccupyEntity and clears the same one or four cells.
			setUnitCellOccupy((uint)render.CellInfo.CellPos.x, (uint)render.CellInfo.CellPos.z, false);

			if (render.data.type == WorldEntityType.Home || render.data.type == WorldEntityType.eAllianceFortress)
			{
				setUnitCellOccupy((uint)(render.CellInfo.CellPos.x + 1), (uint)render.CellInfo.CellPos.z, false);
				setUnitCellOccupy((uint)render.CellInfo.CellPos.x, (uint)(render.CellInfo.CellPos.z + 1), false);
				setUnitCellOccupy((uint)(render.CellInfo.CellPos.x + 1), (uint)(render.CellInfo.CellPos.z + 1), false);
			}
		}
	}
}
