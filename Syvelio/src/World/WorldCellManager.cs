/*
 * Keeps the single selection marker for the world map. Instance finds or creates a GameObject
 * named WorldCellManager, attaches the component if needed and runs Init, which builds the shared
 * empty and obstacle cell infos and a hidden child marker. Callers bind a WorldCellInfo and then
 * show or hide the marker. While the marker is shown, Update moves it whenever the bound cell's
 * DisplayPos changes. The static helpers convert between world positions and floored cell
 * coordinates using WorldSceneModel.LogicToWorldRatio.
 */
using UnityEngine;

namespace World
{
    /// <summary>
    /// 世界地图的选中格子管理：保存当前绑定的格子信息，显示或隐藏选中框，并做世界坐标与格子坐标的换算。
    /// 第一次访问Instance时创建（与WorldStationArmyManager相同的懒加载方式）。
    /// </summary>
    public class WorldCellManager : MonoBehaviour
    {
        private static WorldCellManager instance;

        public static WorldCellManager Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = GameObject.Find("WorldCellManager");
                    if (go == null)
                    {
                        go = new GameObject("WorldCellManager");
                    }
                    instance = go.GetComponent<WorldCellManager>();
                    if (instance == null)
                    {
                        instance = go.AddComponent<WorldCellManager>();
                    }
                    // Init runs only when the static reference is empty, whether the component was
                    // found or just added.
                    instance.Init();
                }
                return instance;
            }
        }

        public static bool HasInstance()
        {
            return instance != null;
        }

        public static Vector3 WorldPosToCellPos(Vector3 pos)
        {
            Vector3 cell = pos / WorldSceneModel.LogicToWorldRatio;
            // Flooring rounds negative values downward. For example, with a ratio of 2, x = -0.5
            // gives cell -1, not 0.
            return new Vector3(Mathf.FloorToInt(cell.x), Mathf.FloorToInt(cell.y), Mathf.FloorToInt(cell.z));
        }

        public static Vector3 CellPosToWorldPos(Vector3 cellPos)
        {
            return cellPos * WorldSceneModel.LogicToWorldRatio;
        }

        private GameObject mCellObj;

        public Vector3 ShowCellPos { get; set; }

        public WorldCellInfo.WorldCellType ShowCellType { get; set; }

        public WorldCellInfo CurrentCellInfo { get; set; }

        public WorldCellInfo EmptyCell { get; set; }

        public WorldCellInfo ObstacleCell { get; set; }

        public bool IsCurrentCellVisible
        {
            // Returns false before CreateCellObj has run or after UnInit.
            get { return mCellObj != null && mCellObj.activeSelf; }
        }

        public void Init()
        {
            CreateWorldEmptyCellInfo();
            CreateCellObj();
        }

        public void UnInit()
        {
            if (mCellObj != null)
            {
                Destroy(mCellObj);
                mCellObj = null;
            }
            CurrentCellInfo = null;
            EmptyCell = null;
            ObstacleCell = null;
            // Clearing the static reference before the deferred Destroy makes the next Instance
            // access build a new manager instead of returning this one.
            instance = null;
            Destroy(gameObject);
        }

        public void InitLua()
        {
            // Lua读写本对象时通过World_WorldCellManagerWrap，这里只保证共享的空格子和障碍格子已建好
            if (EmptyCell == null || ObstacleCell == null)
            {
                // Both shared cells are rebuilt together, replacing any cell that still exists.
                CreateWorldEmptyCellInfo();
            }
        }

        /// <summary>
        /// 选中框
        /// </summary>
        public void CreateCellObj()
        {
            if (mCellObj != null)
            {
                return;
            }
            mCellObj = new GameObject("CellObj");
            mCellObj.transform.SetParent(transform, false);
            // The marker starts hidden, and only ShowCellObj activates it.
            mCellObj.SetActive(false);
        }

        /// <summary>
        /// 点空地和点障碍时共用的格子信息
        /// </summary>
        public void CreateWorldEmptyCellInfo()
        {
            EmptyCell = new WorldCellInfo();
            EmptyCell.SetWorldCellType(WorldCellInfo.WorldCellType.Empty);
            ObstacleCell = new WorldCellInfo();
            ObstacleCell.SetWorldCellType(WorldCellInfo.WorldCellType.Obstacle);
        }

        /// <summary>
        /// 移动中的部队每帧改变位置，选中框跟随
        /// </summary>
        public void Update()
        {
            if (CurrentCellInfo == null || !IsCurrentCellVisible)
            {
                return;
            }
            // The transform is written only when DisplayPos has changed since the last bind or
            // update.
            if (ShowCellPos != CurrentCellInfo.DisplayPos)
            {
                ShowCellPos = CurrentCellInfo.DisplayPos;
                mCellObj.transform.position = ShowCellPos;
            }
        }

        /// <summary>
        /// true：取消选中状态，隐藏选中框；false：进入选中状态，在绑定的格子上显示选中框
        /// </summary>
        public void ToggleSelectState(bool bShow)
        {
            // The flag is inverted: true hides the marker, and false shows it on the bound cell.
            // bGuildCanUse is passed as false here, so showing requires a bound cell.
            ShowCellObj(!bShow, false);
        }

        public void BindCellInfo(WorldCellInfo cellInfo)
        {
            CurrentCellInfo = cellInfo;
            // Position and type are copied at bind time, and Update later follows the cell's
            // DisplayPos from here.
            ShowCellPos = cellInfo.DisplayPos;
            ShowCellType = cellInfo.CellType;
        }

        public void ShowCellObj(bool bShow, bool bGuildCanUse)
        {
            if (mCellObj == null)
            {
                return;
            }
            if (bShow && CurrentCellInfo != null)
            {
                mCellObj.transform.position = ShowCellPos;
            }
            // The marker is visible only when showing is requested and either a cell is bound or
            // bGuildCanUse is set. If no cell is bound, the marker keeps its previous position.
            mCellObj.SetActive(bShow && (CurrentCellInfo != null || bGuildCanUse));
        }
    }
}
