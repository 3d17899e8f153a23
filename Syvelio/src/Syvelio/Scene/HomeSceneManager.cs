/*
 * Runs the home scene. Awake publishes the instance, and Start registers it with GameSceneManager
 * and then calls Setup, which finds the build, camera, chest and UI roots by child path, adds an
 * InputAction and makes the camera's HomeCameraController its input target. EnterScene activates
 * the object and starts an asynchronous building load whose callback refreshes buildings, focuses
 * the camera on the default position and starts home audio; LevelScene deactivates it. The other
 * methods forward camera moves to the controller and chest calls to ChestManager or Lua.
 */
using UnityEngine;
using LuaInterface;
using Syvelio.Home;
using Syvelio.Common;
using Syvelio.UI;
using Syvelio.Home.Chest;

namespace Syvelio.Scene
{
    public class HomeSceneManager : MonoBehaviour, IScene, IManager
    {
        static HomeSceneManager instance = null;
        public static HomeSceneManager Instance
        {
            get
            {
                // Null until Awake runs.
                return instance;
            }
        }

        private GameObject cachedGameObject;
        public GameObject CachedGameObject
        {
            get
            {
                if (cachedGameObject == null) {
                    cachedGameObject = gameObject;
                }
                return cachedGameObject;
            }
        }
        private Transform cachedTransform;
        public Transform CachedTransform
        {
            get
            {
                if (cachedTransform == null) {
                    cachedTransform = transform;
                }
                return cachedTransform;
            }
        }
        

        public Transform ShipBuildRoot
        {
            get;
            private set;
        }

        public Transform IslandBuildRoot
        {
            get;
            private set;
        }

        public Transform CameraRoot
        {
            get;
            private set;
        }

        private InputAction inputAction;

        public SceneIDEnum SceneID
        {
            get {
                return SceneIDEnum.Home;
            }
        }

        public HomeCameraController CameraController
        {
            get;
            private set;
        }

        private Transform cameraDefaultPos;
        
        private GameObject cameraGroup;

        #region Hom UI
        public RectTransform UIImgGroup
        {
            get;
            private set;
        }

        public RectTransform UITextGroup
        {
            get;
            private set;
        }
        #endregion

        public Transform ChestRoot
        {
            get; private set;
        }

        void Awake()
        {
            instance = this;
        }

        private void Start()
        {
            // Registration waits until Start, so GameSceneManager cannot switch to this scene
            // before then.
            GameSceneManager.Instance.RegisterScene(this);
            
            Setup();
        }

        private void Setup()
        {
            // Paths are relative to this object, and Find returns null for a missing path.
            ShipBuildRoot = CachedTransform.Find("carrier_l_01_a/BuildRoot");
            IslandBuildRoot = CachedTransform.Find("island_l_02/BuildRoot");
            cameraGroup = CachedTransform.Find("CameraRoot").gameObject;
            CameraRoot = CachedTransform.Find("CameraRoot/Camera");
            cameraDefaultPos = CachedTransform.Find("CameraRoot/cameraDefaultPos");
            ChestRoot = CachedTransform.Find("chestRoot");

            Transform trans = CachedTransform.Find("HomeUICanvasRoot");
            UIImgGroup = trans.FindChild("ImgGroup") as RectTransform;
            UITextGroup = trans.FindChild("TextGroup") as RectTransform;

            // Added once, here. Its InputEnabled starts false, so touches reach the camera only
            // after EnableInput(true), which GameSceneManager calls when this scene becomes
            // current.
            inputAction = CachedGameObject.AddComponent<InputAction>();
            CameraController = CameraRoot.GetComponent<HomeCameraController>();
            inputAction.curInputMgr = CameraController;
        }

        public void Init()
        {
            
        }

        public void SlideToPos(Vector3 pos)
        {
            CameraController.FocusTargetPos(pos);
        }

        /// <summary>
        /// The table becomes a flat array that CameraScan reads as alternating x and z values.
        /// </summary>
        public void CameraScan(LuaInterface.LuaFunction func, LuaInterface.LuaTable posTable)
        {
            CameraController.CameraScan(func, posTable.ToArray());
        }

        public void SlideToBuild(int slotID)
        {
            CameraController.SlideToBuild(slotID);
        }

        public void CameraMoveToBuild(int slotID)
        {
            CameraController.CameraMoveToBuild(slotID);
        }

        public void RestoreCameraPos()
        {
            CameraController.RestoreCameraPos();
        }

        public void ClickToBuild(int slotID)
        {
            // Slides the camera first, then selects the building.
            CameraController.SlideToBuild(slotID);
            BuildingManager.Instance.SelectBuildingByID(slotID);
        }

        public void Clear()
        {
            // Clears buildings and chests but leaves the scene object and camera as they are.
            BuildingManager.Instance.Clear();
            ChestManager.Instance.RemoveAllChest();
        }

        public void UnSelectBuild()
        {
            CameraController.UnSelectBuilding();
        }

        public void EnterScene()
        {
            CachedGameObject.SetActive(true);

            // The camera focus and audio wait for the building load callback, while
            // WorkerManager.Init below does not wait for it.
            TSingletonMono<Syvelio.GameState.Root>.Instance.StartCoroutineJob(
                BuildingManager.Instance.InitBuildingListAsync(() => {
                    BuildingManager.Instance.OnUpdate();
                    // Goes through FocusTargetPos, so the default position is clamped to the
                    // camera bounds and is where the focus point lands, not where the camera ends
                    // up.
                    SlideToPos(cameraDefaultPos.position);
                    AudioManager.Instance.Home();
                    World.March.MarchSound.Instance.EnterHomeScene();
                })
            );

            WorkerManager.Instance.Init();
        }

        public void LevelScene()
        {
            // Deactivating the object also stops this object's InputAction updates and hides the
            // camera beneath it.
            CachedGameObject.SetActive(false);
        }

        public void OnSceneChanged(SceneIDEnum currentScene)
        {
            
        }

        public Camera GetHomeOpCamera()
        {
            // The controller keeps the op camera at the main camera's size.
            return CameraController.OpCamera;
        }

        public void ClickAction()
        {
        }

        public void EnableInput(bool enable)
        {
            // Before Setup has run, inputAction is null and the call is ignored.
            if (inputAction != null) {
                inputAction.InputEnabled = enable;
            }
        }

        public void EnableCamera(bool enable)
        {
            // Toggles the whole CameraRoot object, which holds the home camera.
            if (cameraGroup != null) {
                cameraGroup.SetActive(enable);
            }
        }

        public void CreateChest(int id, string resPath, Vector3 pos)
        {
            ChestManager.Instance.CreateChest(id, resPath, pos);
        }

        [NoToLua]
        public void OnChestClick(int id)
        {
            // Hands the click to a Lua function by its dotted name; HomeCameraController.OnClick
            // calls this.
            LuaManager.getInstance().CallFunction("HomeNS.ChestManager.OnChestClick", id);
        }

        /// <summary>
        /// 设置宝箱的状态以及相应的显示
        /// </summary>
        public void OpenChest(int id)
        {
            ChestManager.Instance.OpenChest(id);
        }

        public void RemoveAllChest()
        {
            ChestManager.Instance.RemoveAllChest();
        }
    }
}
