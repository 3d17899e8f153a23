/*
 * Drives the home port through the game's own boot steps and Lua, then checks what follows frame
 * by frame: buildings set up one per frame, taps that select buildings or open chests, camera
 * slides, pans and pinch zoom, workers walking, material swaps and the switch from the attack
 * scene. Each test first runs Boot, directly or through EnterHome. Boot resets the engine through
 * GameHost, disables Root, loads the bundle manifest, starts Lua, hooks a counter onto the Lua
 * entities' Update and fills the resource pools. BuildHomeScene then lays out the objects the home
 * scene expects. Input is fed as touches, each Touch call running one frame of Dt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LuaInterface;
using Syvelio.Common;
using Syvelio.GameState;
using Syvelio.Home;
using Syvelio.Res;
using Syvelio.Scene;
using Syvelio.UI.UILoading;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Syvelio.Tests.GameHost;

namespace Syvelio.Tests
{
    /// <summary>
    /// Every test here resets and drives the one engine and the game's static singletons. The
    /// Engine collection is defined with parallelization disabled, so these tests run one at a
    /// time.
    /// </summary>
    [Collection("Engine")]
    public class HomeTests
    {
        /// <summary>
        /// A fixed frame step of about 0.0333 s, so 30 frames make one second of game time.
        /// </summary>
        const float Dt = 1f / 30f;
        const string ChestPath = "Prefabs/World/Home/Chest/Chest";

        // The host's part: Root held at rest (its start states would load the boot scenes over the home
        // scene and go to the servers), the boot scene's bundle loader and event system, then the start
        // states' own steps: bundle manifest, Lua, preload pools (AssetBundleInit, BasicManagerInit,
        // PreloadResource); a clean scene registry.
        static void Boot()
        {
            AssetBundleManager.DeleteInstance();
            GameHost.Start();
            GameSceneManager.Instance.Clear();
            BuildingManager.Instance.Clear();
            TSingleton<LuaManager>.TryResetInstance();
            TSingletonMono<Root>.Instance.enabled = false;
            new GameObject("EventSystem").AddComponent<EventSystem>();
            var loader = new GameObject("AssetBundleLoader").AddComponent<AssetBundleLoader>();
            bool manifest = false;
            // The manifest loads asynchronously. RunUntil steps frames until the callback sets the
            // flag, and the assert fails the test if that does not happen within the limit.
            loader.InitializeAssetBundleManifest(() => manifest = true);
            Assert.True(EngineHost.RunUntil(() => manifest, 60, Dt));
            LuaManager.Instance.InitLua();
            // The hook must be installed after InitLua and before any building is created.
            // Otherwise CreateEntity runs unhooked and Updates reads 0.
            CountLuaUpdates();
            bool pooled = false;
            // The pool job is started through Root's StartCoroutineJob. The flag is set only by
            // the completion callback of CreatePoolEx.
            TSingletonMono<Root>.Instance.StartCoroutineJob(ResourcePoolManager.Instance.CreatePoolEx(() => pooled = true));
            Assert.True(EngineHost.RunUntil(() => pooled, 60, Dt));
        }

        static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            var go = new GameObject(name, components);
            // Passing false keeps the child's local values as they are, so the localPosition and
            // localRotation set afterwards are relative to the parent.
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // The home scene's object as the scene holds it: build roots, camera rig (ortho, pitched 45°, its
        // centre ray on (0,0,-100)), chest root and UI groups; the camera's inspector values.
        internal static HomeSceneManager BuildHomeScene()
        {
            var home = new GameObject("HomeScene");
            Child(Child(home, "carrier_l_01_a"), "BuildRoot");
            Child(Child(home, "island_l_02"), "BuildRoot");
            var cameraRoot = Child(home, "CameraRoot");
            var camera = Child(cameraRoot, "Camera");
            camera.transform.localPosition = new Vector3(0, 100, -200);
            // After the 45° pitch the forward axis is (0, -0.707, 0.707). From (0, 100, -200) the
            // centre ray drops 100 in y while advancing 100 in z, so it meets y = 0 at (0, 0,
            // -100), where cameraDefaultPos sits.
            camera.transform.localRotation = Quaternion.Euler(45, 0, 0);
            camera.AddComponent<Camera>().orthographic = true;
            Child(camera, "OpCamera").AddComponent<Camera>();
            Child(cameraRoot, "Camera_MoveCtrl").AddComponent<Camera>();
            Child(cameraRoot, "cameraDefaultPos").transform.localPosition = new Vector3(0, 0, -100);
            var controller = camera.AddComponent<HomeCameraController>();
            // The zoom floor of 10 and the x of rightBottom, also 10, are the limits the pan and
            // pinch test expects to reach.
            controller.zoomRange_Ortho = new Vector2(10, 30);
            controller.rightBottom = new Vector2(10, -600);
            Child(home, "chestRoot");
            var canvas = Child(home, "HomeUICanvasRoot", typeof(RectTransform));
            Child(canvas, "ImgGroup", typeof(RectTransform));
            Child(canvas, "TextGroup", typeof(RectTransform));
            return home.AddComponent<HomeSceneManager>();
        }

        // Boots, builds the home scene, lets it register (Start) and Lua switches to it, then waits until
        // every building is initialised and the enter callback has run.
        static HomeSceneManager EnterHome()
        {
            Boot();
            var home = BuildHomeScene();
            EngineHost.Frame(Dt);
            Lua("Syvelio.Scene.GameSceneManager.Instance:SwitchScene(Syvelio.Scene.SceneIDEnum.Home)");
            // EnterHome itself asserts, so a home port that never finishes setting up fails here.
            // The wait needs both slot 3's Lua entity and at least one counted Update on it.
            Assert.True(EngineHost.RunUntil(() => LuaEntity(3) != null && Updates(3) > 0, 30, Dt));
            return home;
        }

        // The Lua object a building got from HomeEntityManager.CreateEntity, if it is initialised.
        static LuaTable LuaEntity(int slotID)
        {
            var building = BuildingManager.Instance.GetBuildBySlotID(slotID);
            // Gives null both when the slot has no building and when its luaObject is not set yet.
            return building != null ? building.luaObject : null;
        }

        // How often the C# called Update on a building's Lua object (counted by a hook on CreateEntity).
        static int Updates(int slotID)
        {
            // Gives 0 when the hook table does not exist or the slot was never updated. The Lua
            // number comes back boxed, so Convert.ToInt32 turns it into an int.
            return Convert.ToInt32(Lua("return (updates or {})[...] or 0", slotID)[0]);
        }

        static void CountLuaUpdates()
        {
            // Wraps HomeEntityManager.CreateEntity and replaces each new entity's Update with a
            // counter keyed by slotID. The entity's own Lua Update does not run in these tests;
            // only the number of calls is seen.
            Lua(@"updates = {}
                local create = HomeEntityManager.CreateEntity
                HomeEntityManager.CreateEntity = function(slotID, comp)
                    local entity = create(slotID, comp)
                    entity.Update = function() updates[slotID] = (updates[slotID] or 0) + 1 end
                    return entity
                end");
        }

        static void Touch(params Touch[] touches)
        {
            // Input.mousePosition follows the first touch, so code that reads the mouse sees the
            // same point as code that reads touches.
            if (touches.Length > 0)
                Input.mousePosition = touches[0].position;
            Input.SetTouches(touches);
            // Each call holds its touches for exactly one frame. Touch() with no arguments runs a
            // frame with no touches.
            EngineHost.Frame(Dt);
        }

        static Touch Finger(float x, float y, TouchPhase phase)
        {
            return new Touch { position = new Vector2(x, y), phase = phase };
        }

        static void Tap(Vector3 screen)
        {
            Touch(Finger(screen.x, screen.y, TouchPhase.Began));
            Touch(Finger(screen.x, screen.y, TouchPhase.Ended));
            // Began and Ended at the same point, one frame each, then one empty frame so the next
            // frame starts with no finger down.
            Touch();
        }

        [Fact]
        public void EnteringTheHomePortInitsOneLuaBuildingPerFrameThenCallsBack()
        {
            Boot();
            var home = BuildHomeScene();
            // One frame so that the scene's Start runs and it registers before Lua switches to it.
            EngineHost.Frame(Dt);

            Lua("Syvelio.Scene.GameSceneManager.Instance:SwitchScene(Syvelio.Scene.SceneIDEnum.Home)");
            // All rows are placed at once under their roots; Init (and the Lua entity) follows one per frame.
            Assert.Equal(2, home.ShipBuildRoot.childCount);
            Assert.Equal(1, home.IslandBuildRoot.childCount);
            var counts = new List<int>();
            for (int i = 0; i < 6; i++)
            {
                counts.Add(new[] { 1, 2, 3 }.Count(id => LuaEntity(id) != null));
                EngineHost.Frame(Dt);
            }
            // Distinct keeps first-seen order, so the counts must climb 0, 1, 2, 3 one step at a
            // time. For example, [0,1,2,3,3,3] gives [0,1,2,3], while a jump such as [0,2,3,3,3,3]
            // fails.
            Assert.Equal(new[] { 0, 1, 2, 3 }, counts.Distinct());
            // The hook counted exactly one Update call for each of the three Lua entities over
            // these six frames.
            Assert.All(new[] { 1, 2, 3 }, id => Assert.Equal(1, Updates(id)));
            var building = BuildingManager.Instance.GetBuildBySlotID(2);
            Assert.Equal(new Vector3(60, 0, -160), building.CachedTransform.localPosition);
            Assert.Equal(5, building.listPos.Count);
            // No exception was recorded by the engine at any point in the run.
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TappingABuildingSelectsIt()
        {
            var home = EnterHome();
            var building = BuildingManager.Instance.GetBuildBySlotID(1);

            // Taps at the screen point where the main camera projects the building's world
            // position.
            Tap(home.CameraController.MainCamera.WorldToScreenPoint(building.CachedTransform.position));

            Assert.Equal(1, BuildingManager.Instance.CurrentSelectBuildingSlotID);
            Assert.True(building.ModelEntityAnimator.GetBool("selected"));
        }

        [Fact]
        public void ClickToBuildSlidesTheCameraOntoTheBuildingAndSelectsIt()
        {
            var home = EnterHome();
            var building = BuildingManager.Instance.GetBuildBySlotID(2);

            home.ClickToBuild(2);
            EngineHost.RunFrames(20, Dt);

            var screen = home.CameraController.MainCamera.WorldToScreenPoint(building.CachedTransform.position);
            // After the slide the building projects to (640, 360), which is the centre of a 1280 ×
            // 720 screen, checked to one decimal place.
            Assert.Equal(640f, screen.x, 1);
            Assert.Equal(360f, screen.y, 1);
            Assert.Equal(2, BuildingManager.Instance.CurrentSelectBuildingSlotID);
        }

        [Fact]
        public void TappingAChestOpensItThroughLuaAndReturnsItToThePool()
        {
            var home = EnterHome();
            // Chest 7 is placed at (20, 0, -100), and the line after it takes the first child of
            // ChestRoot as that chest.
            home.CreateChest(7, ChestPath, new Vector3(20, 0, -100));
            var chest = home.ChestRoot.GetChild(0).gameObject;

            Tap(home.CameraController.MainCamera.WorldToScreenPoint(chest.transform.position));

            Assert.True(chest.GetComponent<Animation>().IsPlaying("open"));
            // After 40 more frames, about 1.33 s, the chest must be back under the pool's
            // transform and inactive.
            EngineHost.RunFrames(40, Dt);
            Assert.Equal(ResourcePoolManager.Instance.CachedTransform, chest.transform.parent);
            Assert.False(chest.activeSelf);
        }

        [Fact]
        public void ShownWorkersWalkBetweenTheirBuildingsPathPoints()
        {
            EnterHome();
            var building = BuildingManager.Instance.GetBuildBySlotID(1);
            // The building is passed as the chunk's `...`.
            Lua("WorkerManager.Instance:ShowWorker(..., true)", building);
            var worker = building.ModelRoot.GetComponentsInChildren<Worker>()[0];
            var points = building.listPos.Cast<GameObject>().Select(p => p.transform.position).ToArray();

            // It works 2-3 s at a point, then runs to another one.
            var visited = new HashSet<int>();
            // Runs at most 1200 frames of 0.05 s, which is 60 s of game time. The loop stops as
            // soon as the worker has been within 0.01 of two different path points.
            for (int i = 0; i < 1200 && visited.Count < 2; i++)
            {
                EngineHost.Frame(0.05f);
                for (int p = 0; p < points.Length; p++)
                    if (Vector3.Distance(worker.transform.position, points[p]) < 0.01f)
                        visited.Add(p);
            }
            Assert.Equal(2, visited.Count);
        }

        [Fact]
        public void LuaSwitchesABuildingToItsUnbuiltLookAndBackToItsOwnMaterial()
        {
            EnterHome();
            var renderer = BuildingManager.Instance.GetBuildBySlotID(1).ModelEntity.GetComponent<MeshRenderer>();
            // The material instance the renderer holds before Lua changes the look. The last
            // assert needs this exact object back, not just an equal one.
            var own = renderer.material;

            Lua("HomeEntityManager.entities[1].comp:SetBuildLv0State(0.5)");
            Assert.Equal("SYVELIO/Unlit_Transparent", renderer.material.shader.name);
            Lua("HomeEntityManager.entities[1].comp:SetBuildNormalState()");
            Assert.Same(own, renderer.material);
        }

        [Fact]
        public void DragPansAndGlidesInsideTheBoundsAndPinchZoomsWithinItsRange()
        {
            var home = EnterHome();
            var controller = home.CameraController;
            var camera = controller.MainCamera.transform;
            Assert.Equal(0f, camera.position.x, 3);

            // A fast drag to the left moves the camera right; after the release it glides on to the bound x = 10.
            Touch(Finger(640, 360, TouchPhase.Began));
            for (int i = 1; i <= 4; i++)
                Touch(Finger(640 - 40 * i, 360, TouchPhase.Moved));
            // Four moves of 40 px take the finger from 640 to 480, a 160 px drag. 160 × 19 / 360
            // is about 8.444, still short of the bound of 10.
            Assert.Equal(160f * 19f / 360f, camera.position.x, 3);
            Touch(Finger(480, 360, TouchPhase.Ended));
            Touch();
            EngineHost.RunFrames(30, Dt);
            Assert.Equal(10f, camera.position.x, 3);
            // This horizontal drag leaves z at its starting -200.
            Assert.Equal(-200f, camera.position.z, 3);

            // Spreading two fingers zooms in (smaller size), never below the range's 10.
            Touch(Finger(600, 360, TouchPhase.Began));
            // The first finger stays at 600 while the second goes down 80 px away.
            Touch(Finger(600, 360, TouchPhase.Stationary), Finger(680, 360, TouchPhase.Began));
            Touch(Finger(600, 360, TouchPhase.Stationary), Finger(720, 360, TouchPhase.Moved));
            // Widening the gap from 80 to 120 px brings the orthographic size to 17.
            Assert.Equal(17f, controller.MainCamera.orthographicSize, 3);
            Touch(Finger(600, 360, TouchPhase.Stationary), Finger(1240, 360, TouchPhase.Moved));
            // A 640 px gap would zoom in past the range, so the size stops at the floor of 10, and
            // OpCamera is held at the same size.
            Assert.Equal(10f, controller.MainCamera.orthographicSize, 3);
            Assert.Equal(10f, controller.OpCamera.orthographicSize, 3);
        }

        [Fact]
        public void LuaSwitchesFromTheAttackSceneToTheHomePortAndTurnsItsCameraOffAndOn()
        {
            Boot();
            // The UI root that BasicManagerInit loads, with its interim overlay.
            uGUI_Init.Instance.InitUGUI();
            var interrim = UIInterrim.Instance;
            var attack = new GameObject("AttackScene");
            var attackCamera = Child(Child(attack, "CameraRoot"), "Camera");
            attackCamera.AddComponent<Camera>();
            Child(attackCamera, "OpCamera").AddComponent<Camera>();
            // The controller type is fetched by name from the assembly that holds IInput.
            attackCamera.AddComponent(typeof(IInput).Assembly.GetType("Syvelio.Common.AttackCameraController"));
            attack.AddComponent<AttackSceneManager>();
            var home = BuildHomeScene();
            // One frame so that both scene managers run Start and register before Lua switches
            // between them.
            EngineHost.Frame(Dt);

            Lua("Syvelio.Scene.GameSceneManager.Instance:SwitchScene(Syvelio.Scene.SceneIDEnum.Attack)");
            Assert.False(home.gameObject.activeSelf);
            Lua("Syvelio.Scene.GameSceneManager.Instance:SwitchScene(Syvelio.Scene.SceneIDEnum.Home)");

            Assert.Equal(SceneIDEnum.Home, Lua("return Syvelio.Scene.GameSceneManager.Instance.CurrentScene.SceneID")[0]);
            Assert.False(attack.activeSelf);
            Assert.True(home.gameObject.activeSelf);
            // Right after the switch the interim overlay is showing. The next wait needs it hidden
            // again once slot 3's Lua entity exists.
            Assert.True(interrim.gameObject.activeSelf);
            Assert.True(EngineHost.RunUntil(() => LuaEntity(3) != null && !interrim.gameObject.activeSelf, 30, Dt));

            Lua("Syvelio.Scene.GameSceneManager.Instance:EnableSceneCamera(Syvelio.Scene.SceneIDEnum.Home, false)");
            Assert.False(home.CameraRoot.gameObject.activeInHierarchy);
            Lua("Syvelio.Scene.GameSceneManager.Instance:EnableCurrentSceneCamera(true)");
            Assert.True(home.CameraRoot.gameObject.activeInHierarchy);
            Lua("Syvelio.Scene.GameSceneManager.Instance:EnableCurrentSceneInput(false)");
            // Turning the current scene's input off through Lua clears InputEnabled on the home
            // scene's InputAction.
            Assert.False(home.GetComponent<InputAction>().InputEnabled);
        }
    }
}
