using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LuaInterface;
using Net;
using Syvelio.Common;
using Syvelio.GameState;
using Syvelio.Network;
using Syvelio.Res;
using Syvelio.Scene;
using Syvelio.World;
using Syvelio.World.AllianceFort;
using Syvelio.World.Atlantis;
using Syvelio.World.Entity;
using Syvelio.World.Island;
using Syvelio.World.March;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using static Syvelio.Tests.GameHost;

namespace Syvelio.Tests
{
    [Collection("Engine")]
    public class WorldTests : IDisposable
    {
        const float Dt = 1f / 30f;
        const int Ratio = 30;

        // The host's part up to the world: the boot scene's bundle loader, the UI root and Lua (BasicManagerInit)
        // with the world scripts, the preload pools (PreloadResource), the SDK context (ManagerInit) and the
        // player's position as the login leaves it in Lua (cell 300,300, scaled by 100).
        static void Boot()
        {
            TSingleton<ObjectPool>.TryResetInstance();
            TSingleton<WorldMiniLandManager>.TryResetInstance();
            TSingleton<IslandManager>.TryResetInstance();
            TSingleton<MarchManager>.TryResetInstance();
            TSingleton<AtlantisManager>.TryResetInstance();
            TSingleton<AllianceFortAreaManager>.TryResetInstance();
            AssetBundleManager.DeleteInstance();
            GameHost.Start();
            GameSceneManager.Instance.Clear();
            EntityDataManager.Instance.Clear();
            TSingleton<LuaManager>.TryResetInstance();
            TSingleton<NetQueue>.Instance.ClearMessageQueue(false);
            var loader = new GameObject("AssetBundleLoader").AddComponent<AssetBundleLoader>();
            bool manifest = false;
            loader.InitializeAssetBundleManifest(() => manifest = true);
            // Root has started the state machine; Lua's login brings it to the game world, which loads the
            // "worldTer" scene (the states between, which the other areas test, are left out here).
            EngineHost.RunFrames(1, Dt);
            TSingletonMono<Root>.Instance.ChangeState(GameStateEnum.GameWorld);
            Assert.True(EngineHost.RunUntil(() => manifest && SceneManager.GetActiveScene().name == "worldTer", 60, Dt));
            uGUI_Init.Instance.InitUGUI();
            LuaManager.Instance.InitLua();
            Lua("require 'world.World'");
            bool pooled = false;
            TSingletonMono<Root>.Instance.StartCoroutineJob(ResourcePoolManager.Instance.CreatePoolEx(() => pooled = true));
            Assert.True(EngineHost.RunUntil(() => pooled, 60, Dt));
            SDK.Lib.Ctx.instance();
            Lua("PlayerManager.charId = 7; PlayerManager.posx = 30000; PlayerManager.posy = 30000");
        }

        // The game states are kept in a process-wide pool: the next test's Root starts from fresh states.
        // The SDK context outlives a test too: a placement left open would answer the next test's taps.
        public void Dispose()
        {
            TSingleton<ObjectPool>.TryResetInstance();
            if (SDK.Lib.Ctx.m_instance != null)
            {
                SDK.Lib.Ctx.m_instance.DragSuperPit.IsPutting = false;
                SDK.Lib.Ctx.m_instance.DragHome.IsPutting = false;
            }
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // GameRoot/WorldScene as the "worldTer" scene holds it: the land tile template with its label, the
        // scene root, the sea floor taps hit (layer 10), and the camera rig (ortho camera pitched 45° and
        // turned 225°, the way the camera code pans and MonsterWarArmyCard faces, looking at `focus`, with
        // WorldCameraCtrl and its inspector values; the op camera under it, as in the attack scene);
        // beside it the event system and the home scene. Adding WorldSceneManager boots it (Awake), the
        // frames do the rest: once Lua hears the world is loaded it opens the world view and makes the
        // first switch (GameSceneManager.SwitchScene), into the home port.
        static WorldSceneManager LoadWorld(Vector3 focus, TcpListener gateway = null)
        {
            Boot();
            if (gateway != null)
            {
                TSingletonMono<NetManager>.Instance.Connect("127.0.0.1", ((IPEndPoint)gateway.LocalEndpoint).Port);
            }
            new GameObject("EventSystem").AddComponent<EventSystem>();
            var home = HomeTests.BuildHomeScene();
            var root = new GameObject("GameRoot");
            var scene = Child(root, "WorldScene");
            var land = Child(Child(scene, "AroundLandRoot"), "LandItem");
            Child(land, "Num").AddComponent<TextMesh>();
            Child(scene, "SceneRoot");
            var terrain = Child(scene, "LandTerrain");
            terrain.layer = 10;
            var ground = terrain.AddComponent<BoxCollider>();
            ground.center = new Vector3(18000, -1, 18000);
            ground.size = new Vector3(36000, 2, 36000);
            var cameraRoot = Child(scene, "CameraRoot");
            var camera = Child(cameraRoot, "Camera");
            camera.transform.rotation = Quaternion.Euler(45, 225, 0);
            camera.transform.position = focus - camera.transform.forward * 500;
            var cam = camera.AddComponent<Camera>();
            cam.orthographic = true;
            cam.farClipPlane = 2000;
            Child(camera, "OpCamera").AddComponent<Camera>();
            var ctrl = camera.AddComponent<WorldCameraCtrl>();
            ctrl.defaultOrthoSize = 400;
            ctrl.zoomRange_Ortho = new Vector2(100, 1000);
            ctrl.dragZoomOrthoScale = -0.5f;
            var world = scene.AddComponent<WorldSceneManager>();
            Assert.True(EngineHost.RunUntil(() => ReferenceEquals(GameSceneManager.Instance.CurrentScene, home), 30, Dt));
            return world;
        }

        // Lua switches to the world (the player's way from the home port).
        static void SwitchToWorld()
        {
            Lua("Syvelio.Scene.GameSceneManager.Instance:SwitchScene(Syvelio.Scene.SceneIDEnum.World)");
            EngineHost.RunFrames(1, Dt);
        }

        static WorldSceneManager EnterWorld(Vector3 focus, TcpListener gateway = null)
        {
            var world = LoadWorld(focus, gateway);
            SwitchToWorld();
            return world;
        }

        static Vector3 Cell(int x, int y)
        {
            return new Vector3(x * Ratio, 0, y * Ratio);
        }

        // Lua hands a list of rows of one entity type to the scene (what its wrap call does).
        static void SendRows(WorldSceneManager world, int type, string rows)
        {
            var list = (LuaTable)Lua("return WorldEntityData.NewList({" + rows + "})")[0];
            world.OnRetUpdateEntityData((uint)type, list);
        }

        static bool LuaEntity(int type, int id)
        {
            return Lua("return WorldEntityManager.entities[...] ~= nil", type + "_" + id)[0].Equals(true);
        }

        [Fact]
        public void WorldBootsOnItsSceneObjectEntersTheHomePortFirstAndStreamsLuaRowsOfEveryTypeOnlyIntoTheNineTilesAroundTheFocus()
        {
            var world = LoadWorld(Cell(300, 300));
            Assert.Equal(Cell(300, 300), PlayerInfo.Current.Postion);
            Assert.Equal(7u, PlayerInfo.Current.ID);
            // Lua's first switch entered the home port (which makes the worker pool) and left the world.
            Assert.True(HomeSceneManager.Instance.gameObject.activeSelf);
            Assert.False(world.gameObject.activeSelf);
            Assert.NotNull(HomeSceneManager.Instance.transform.Find("workerCache"));
            SwitchToWorld();

            // Row 101 lies in the focus tile; row 102 five tiles away (same land area, outside the 3×3 tiles).
            SendRows(world, 1, "{id=101, type=1, cellX=301, cellY=302, tid=0}, {id=102, type=1, cellX=376, cellY=300, tid=0}");
            // One row of each other type in the focus tile (id = type · 100 + 1, cell x = 300 + type).
            SendRows(world, 2, "{id=201, type=2, cellX=302, cellY=302, tid=1, owner=0, resIslandPath='', resOffsetX=0, resOffsetY=0}");
            SendRows(world, 3, "{id=301, type=3, cellX=303, cellY=302, tid=1, resIslandPath='', resOffsetX=0, resOffsetY=0}");
            SendRows(world, 4, "{id=401, type=4, cellX=304, cellY=302, tid=1}");
            SendRows(world, 5, "{id=501, type=5, cellX=305, cellY=302}");
            SendRows(world, 6, "{id=601, type=6, areaid=106, cellX=306, cellY=302}");
            SendRows(world, 7, "{id=701, type=7, areaid=106, cellX=307, cellY=302, tid=1}");
            SendRows(world, 8, "{id=801, type=8, areaid=106, cellX=308, cellY=302, tid=1}");
            SendRows(world, 9, "{id=901, type=9, areaid=106, cellX=309, cellY=302, allianceID=0}");
            EngineHost.RunFrames(8, Dt);

            Assert.True(LuaEntity(1, 101));
            Assert.False(LuaEntity(1, 102));
            var home = world.SceneRootGo.transform.Find("101");
            Assert.NotNull(home);
            Assert.Equal(Cell(301, 302) + WorldCellInfoUnit(), home.localPosition);
            // Each takes the model its Lua row names from that pool; monster boss and super pit stand on their cells.
            for (int type = 2; type <= 9; type++)
            {
                var entity = world.SceneRootGo.transform.Find((type * 100 + 1).ToString()).GetComponent<WorldMapEntity>();
                Assert.Equal(Lua("return WorldEntityData.ResPath[...]", type)[0], entity.mBuildPosObj.name);
                Assert.Same(entity.mBuildPosObj.transform.Find("model_Root").gameObject, entity.mEntityGo);
                Assert.True(type == 4 || LuaEntity(type, type * 100 + 1));
            }
            Assert.Equal(Cell(307, 302) + WorldCellInfoUnit(), world.SceneRootGo.transform.Find("701").localPosition);
            Assert.Equal(Cell(309, 302) + WorldCellInfoUnit(), world.SceneRootGo.transform.Find("901").localPosition);

            // The focus moves far away: the tiles move, the entities leave the scene and go back to Lua.
            world.focusTarget(Cell(900, 900));
            EngineHost.RunFrames(3, Dt);
            Assert.False(LuaEntity(1, 101));
            for (int type = 2; type <= 9; type++)
            {
                Assert.False(LuaEntity(type, type * 100 + 1));
            }
        }

        static void Touch(TouchPhase phase, float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.SetTouches(new Touch { position = new Vector2(x, y), phase = phase });
            EngineHost.RunFrames(1, Dt);
        }

        [Fact]
        public void ADragMovesTheCameraFocusAndTheTilesFollowIt()
        {
            var world = EnterWorld(Cell(300, 300));
            var before = world.GetWorldCameraFocusPos();

            Touch(TouchPhase.Began, 1000, 360);
            for (int x = 940; x >= 100; x -= 60)
            {
                Touch(TouchPhase.Moved, x, 360);
            }
            Touch(TouchPhase.Ended, 100, 360);
            Input.SetTouches();
            EngineHost.RunFrames(30, Dt);

            var after = world.GetWorldCameraFocusPos();
            Assert.True(Vector3.Distance(before, after) > 450, "focus moved " + Vector3.Distance(before, after));
            var tiles = TSingleton<WorldMiniLandManager>.Instance;
            Assert.Equal(WorldMiniLandManager.ConvertWorldPosToMiniCoord(after), tiles.CurrentFocusCoord);
            Assert.NotEqual(WorldMiniLandManager.ConvertWorldPosToMiniCoord(before), tiles.CurrentFocusCoord);
            Assert.Equal(world.sceneModel.getPosLandMapCoord(after), world.CurrentLandCoord);
        }

        [Fact]
        public void ATapPicksTheEntityUnderIt()
        {
            var world = EnterWorld(Cell(300, 300));
            SendRows(world, 1, "{id=101, type=1, cellX=301, cellY=302, tid=0}");
            EngineHost.RunFrames(3, Dt);
            var home = world.SceneRootGo.transform.Find("101").GetComponent<WorldMapHome>();
            var model = home.GetComponentInChildren<BoxCollider>();
            var screen = world.sceneCamera.WorldToScreenPoint(model.transform.position);

            Touch(TouchPhase.Began, screen.x, screen.y);
            Touch(TouchPhase.Ended, screen.x, screen.y);
            Input.SetTouches();
            EngineHost.RunFrames(1, Dt);

            Assert.True(home.IsSelected);
            Assert.Same(home.CellInfo, global::World.WorldCellManager.Instance.CurrentCellInfo);
            Assert.True(global::World.WorldCellManager.Instance.IsCurrentCellVisible);

            // A tap on open sea binds the shared empty cell and deselects the home.
            Touch(TouchPhase.Began, 5, 5);
            Touch(TouchPhase.Ended, 5, 5);
            Input.SetTouches();
            Assert.False(home.IsSelected);
        }

        // Reads the frames the gateway peer has received so far.
        static List<UMessage> Received(TcpClient peer)
        {
            var list = new List<UMessage>();
            var stream = peer.GetStream();
            var buf = new byte[65536];
            int have = 0;
            Thread.Sleep(50);
            while (peer.Available > 0)
            {
                have += stream.Read(buf, have, buf.Length - have);
                Thread.Sleep(20);
            }
            int at = 0;
            while (at + UMessage.HEAD_SIZE <= have)
            {
                int total = UMessage.HEAD_SIZE + (buf[at] | (buf[at + 1] << 8));
                var frame = new byte[total];
                Array.Copy(buf, at, frame, 0, total);
                var message = UMessage.Parse(frame, total);
                message.ReadHead();
                list.Add(message);
                at += total;
            }
            return list;
        }

        [Fact]
        public void TheWatchPointIsSentOncePerAreaChange()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var world = EnterWorld(Cell(310, 310), listener);
                using (var peer = listener.AcceptTcpClient())
                {
                    var first = Received(peer);
                    Assert.Single(first);
                    Assert.Equal((ushort)CommandID.MSG_WatchPointRefresh_CS, first[0].MsgId);
                    var point = first[0].ReadProto<msg.MSG_WatchPointRefresh_CS>();
                    Assert.Equal(300u, point.watch_x);
                    Assert.Equal(300u, point.watch_y);

                    // A move inside the same area sends nothing; a move into the next area sends once.
                    world.focusTarget(Cell(320, 305));
                    EngineHost.RunFrames(3, Dt);
                    Assert.Empty(Received(peer));
                    world.focusTarget(Cell(370, 305));
                    EngineHost.RunFrames(3, Dt);
                    var next = Received(peer);
                    Assert.Single(next);
                    Assert.Equal(370u, next[0].ReadProto<msg.MSG_WatchPointRefresh_CS>().watch_x);
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        // Lua hands a march row (cells 300,300 → 310,300; its fleet `armyList`) to the world.
        static MarchEntity March(string uid, long marchType, int marchFlag, double startIn, double endIn, string armyList = "{}")
        {
            double now = GameTime.Instance.GetServerTimeEx();
            Lua(@"local uid, marchType, flag, startTime, endTime = ...
                WorldTrackRoadManager.Instance:AddArmyToWorld({ uniqueID = uid, attID = 8, attName = 'x', attX = 300, attY = 300, defX = 310, defY = 300,
                    marchType = marchType, islandType = 0, islandOffsetX = 0, islandOffsetY = 0, marchFlag = flag,
                    trackType = 0, startTime = startTime, endTimeMS = endTime * 1000, totalTime = endTime - startTime,
                    KOValue = 0, armyList = " + armyList + @", monsterPrefabPath = 'Prefabs/Soldiers/move/monster_12', monsterLevel = 5 }, 0, true)", uid, marchType, marchFlag, now + startIn, now + endIn);
            EngineHost.RunFrames(2, Dt);
            return TSingleton<MarchManager>.Instance.GetMarchEntity(uid);
        }

        [Fact]
        public void AMarchMovesAlongItsRouteByServerTimeAndDisappearsAtItsEnd()
        {
            var world = EnterWorld(Cell(300, 300));
            var march = March("m1", 0, 1, -2, 1);
            Assert.NotNull(march);
            Assert.Equal(Cell(300, 300) + WorldCellInfoUnit(), march.Start);
            Assert.Equal(Cell(310, 300) + WorldCellInfoUnit(), march.End);
            // Two of three seconds gone: two thirds of the 300-unit route.
            Assert.InRange(march.Army.ArmyRoot.position.x, march.Start.x + 170, march.Start.x + 230);

            Thread.Sleep(1200);
            EngineHost.RunFrames(3, Dt);
            Assert.Null(TSingleton<MarchManager>.Instance.GetMarchEntity("m1"));
            Assert.True(march == null);
        }

        static string[] Pools(Component root)
        {
            return root.GetComponentsInChildren<Syvelio.PoolObject>().Select(p => p.poolName).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void AFleetAndAMonsterMarchFireMissilesFromTheirPoolsTakeReturnFireAndRunToTheirEnd()
        {
            EnterWorld(Cell(300, 300));
            // Volleys come at most every three seconds of the engine's real time.
            EngineHost.RunFrames(1, 3f);
            var fleet = March("f1", 1, 1, -8, 1.5, "{ { armyID = '10700001', armyCount = 5 }, { armyID = '10710001', armyCount = 5 }, { armyID = '10720001', armyCount = 5 }, { armyID = '10730001', armyCount = 5 } }");
            var monster = March("m12", 12, 1, -8, 1.5);

            // Less than five seconds left: each fires a volley of four and takes four back from its target.
            Assert.Equal(new[] { "Prefabs/Soldiers/move/1070", "Prefabs/Soldiers/move/1071", "Prefabs/Soldiers/move/1072", "Prefabs/Soldiers/move/1073" },
                fleet.Army.ArmyRoot.Cast<Transform>().Select(t => t.name).OrderBy(n => n).ToArray());
            Assert.Equal(new[] { "FX/missile_1070", "FX/missile_1070", "FX/missile_1070_diren", "FX/missile_1070_diren", "FX/missile_1070_diren", "FX/missile_1070_diren", "FX/missile_1071", "FX/missile_1072" },
                Pools(fleet.MissileRoot));
            Assert.Equal(new[] { "FX/missile_1070_diren", "FX/missile_1070_diren", "FX/missile_1070_diren", "FX/missile_1070_diren", "FX/missile_1072", "FX/missile_1072", "FX/missile_1072", "FX/missile_1072" },
                Pools(monster.MissileRoot));
            var first = fleet.MissileRoot.GetComponentsInChildren<MarchMissile>();
            EngineHost.RunFrames(12, 0.5f);
            Assert.All(first, m => Assert.True(m.GetComponent<Syvelio.PoolObject>().isPooled));

            // The outbound legs end: the missiles go back, the fleet's units start their turn, both wait for the way home.
            Thread.Sleep(1600);
            EngineHost.RunFrames(2, Dt);
            Assert.Empty(fleet.MissileRoot.GetComponentsInChildren<MarchMissile>());
            Assert.Empty(monster.MissileRoot.GetComponentsInChildren<MarchMissile>());
            Assert.Equal(4, fleet.Army.ArmyRoot.GetComponentsInChildren<Animator>().Count(a => a.enabled));
            Assert.Same(monster, TSingleton<MarchManager>.Instance.GetMarchEntity("m12"));

            // Lua's row for the fleet's way home: it turns after its delay and is gone at its end.
            double now = GameTime.Instance.GetServerTimeEx();
            Lua("local row, now = ...; row.marchFlag = 2; row.startTime = now - 9; row.endTimeMS = (now + 0.3) * 1000; Syvelio.World.March.MarchManager.Instance:UpdateMarch('f1', row)", fleet.m_armyData, now);
            EngineHost.RunFrames(8, 0.5f);
            Assert.True(fleet.IsReturn);
            Thread.Sleep(400);
            EngineHost.RunFrames(2, Dt);
            Assert.Null(TSingleton<MarchManager>.Instance.GetMarchEntity("f1"));
            Assert.True(fleet == null);
        }

        [Fact]
        public void AMarchRowUpdatedFromLuaMovesTheMarchToItsNewEnd()
        {
            EnterWorld(Cell(300, 300));
            var march = March("m6", 0, 1, -1, 1000);

            Lua("local row = ...; row.defX = 305; Syvelio.World.March.MarchManager.Instance:UpdateMarch('m6', row)", march.m_armyData);

            Assert.Equal(Cell(305, 300) + WorldCellInfoUnit(), march.End);
        }

        [Fact]
        public void TheIslandsOfTheNineIslandAreasAroundTheFocusShow()
        {
            // The shipped rows (world/cfg_island.lua): island areas are 60×60 cells, 20 a side; the focus
            // (310,310) is in area column 5, row 5 (id 106), island 3 in the diagonal neighbour (87: column 6, row 4),
            // island 4 three areas across (109).
            var world = EnterWorld(Cell(310, 310));

            var root = TSingleton<IslandManager>.Instance.IslandRoot;
            var near = root.Find("Island_2");
            Assert.NotNull(near);
            Assert.Equal(Cell(310, 320), near.localPosition);
            Assert.NotNull(root.Find("Island_3"));
            Assert.Null(root.Find("Island_4"));

            // The focus moves to column 8: its nine areas show island 4 and no longer 2 and 3.
            world.focusTarget(Cell(490, 310));
            EngineHost.RunFrames(3, Dt);
            Assert.Equal(Cell(500, 310), root.Find("Island_4").localPosition);
            Assert.Null(root.Find("Island_2"));
            Assert.Null(root.Find("Island_3"));
        }

        [Fact]
        public void AFortAreaTakesItsOwnersColourAndItsBuildOrder()
        {
            EnterWorld(Cell(300, 300));
            var forts = AllianceFortAreaManager.Instance;
            Lua(@"MapManager.UpdateUserAllianceID(5)
                MapManager.UpdateFortArea(1, 200, 300, 300, 10, 5)
                MapManager.UpdateFortArea(2, 100, 320, 300, 10, 9)");

            var areas = forts.FortAreaRoot;
            Assert.Equal(2, areas.childCount);
            var mine = areas.GetChild(0).GetComponent<SetRenderQueue>();
            var other = areas.GetChild(1).GetComponent<SetRenderQueue>();
            Assert.Equal(Syvelio.World.AllianceFort.AllianceFortArea.MineColor, mine.color);
            Assert.Equal(Syvelio.World.AllianceFort.AllianceFortArea.OtherColor, other.color);
            // The older fort (built at 100) is drawn first.
            Assert.Equal(1, mine.queue);
            Assert.Equal(0, other.queue);
            Assert.Equal((Cell(300, 300) + WorldCellInfoUnit()), mine.transform.localPosition);
            Assert.Equal(new Vector3(3, 3, 1), mine.transform.localScale);
            // Its ring pulses: 2.5 s at speed 0.1 is a quarter of the way from 0.1 to 1.
            EngineHost.RunFrames(75, Dt);
            Assert.Equal(0.325f, mine.transform.Find("diffuse").localScale.x, 2);

            // Joining the other alliance swaps the colours.
            Lua("MapManager.UpdateUserAllianceID(9)");
            Assert.Equal(Syvelio.World.AllianceFort.AllianceFortArea.OtherColor, mine.color);
            Assert.Equal(Syvelio.World.AllianceFort.AllianceFortArea.MineColor, other.color);
            // A removed fort's area goes back to its pool.
            Lua("MapManager.RemoveFortArea(2)");
            Assert.Equal(1, areas.childCount);
        }

        [Fact]
        public void APlacementDragSnapsToCellsAndCallsLuasDragChangeCallBack()
        {
            var world = EnterWorld(Cell(310, 310));
            var homeGo = new GameObject("placingHome");
            homeGo.transform.SetParent(world.SceneRootGo.transform, false);
            var uiGo = new GameObject("placingUI");
            uiGo.AddComponent<Canvas>();
            var data = (LuaTable)Lua(@"local home, ui = ...
                PlacementMoves = {}
                return { HomeObj = home, UIObj = ui, PosX = 9300, PosY = 9300, Weight = 2, Height = 2, Speed = 1,
                    DragChangeCallBack = function(x, z) PlacementMoves[#PlacementMoves + 1] = x .. ',' .. z end,
                    OtherClickCallBack = function() PlacementEnded = true end,
                    UpdateClickState = function() end }", homeGo, uiGo)[0];
            Lua("SDK.Lib.Ctx.instance().DragHome:AddBuilding(...)", data);
            var drag = SDK.Lib.Ctx.m_instance.DragHome;
            EngineHost.RunFrames(1, Dt);
            var grids = homeGo.GetComponentsInChildren<CellCollider>();
            Assert.Equal(4, grids.Length);

            // Something in a grid cell (the engine's trigger message) marks it taken and asks Lua to recheck.
            Lua("ClickStateChecks = 0; local d = ... d.UpdateClickState = function() ClickStateChecks = ClickStateChecks + 1 end", data);
            var rock = new GameObject("rock").AddComponent<BoxCollider>();
            grids[0].SendMessage("OnTriggerEnter", rock);
            grids[0].SendMessage("OnTriggerEnter", new GameObject("groundLayer").AddComponent<BoxCollider>());
            Assert.Equal(false, Lua("return SDK.Lib.Ctx.instance().DragHome:IsCellEmpty()")[0]);
            Assert.False(grids[0].ObjNoraml.activeSelf);
            grids[0].SendMessage("OnTriggerExit", rock);
            Assert.Equal(true, Lua("return SDK.Lib.Ctx.instance().DragHome:IsCellEmpty()")[0]);
            Assert.Equal(2, Convert.ToInt32(Lua("return ClickStateChecks")[0]));

            // Within half a cell of (312,314): the home snaps there; a move inside the same cell says nothing.
            var screen = world.sceneCamera.WorldToScreenPoint(Cell(312, 314) + new Vector3(10, 0, -12));
            Lua("for _, p in ipairs({...}) do SDK.Lib.Ctx.instance().DragHome:onDrag(p) end", screen, screen + new Vector3(1, 1, 0));
            Assert.Equal("312,314", Lua("return table.concat(PlacementMoves, ';')")[0]);
            Assert.Equal(new Vector3(312 * Ratio, 12, 314 * Ratio), homeGo.transform.localPosition);

            // A tap on the map ends the placement and tells Lua.
            Touch(TouchPhase.Began, 5, 5);
            Touch(TouchPhase.Ended, 5, 5);
            Input.SetTouches();
            Assert.False(drag.isPutting());
            Assert.Equal(true, Lua("return PlacementEnded")[0]);
        }

        // Lua's super pit placement (its cell collider prefab, the start cell and the callbacks) handed to
        // the SDK context's pit placer; the own alliance's fort area, as the server gives it to Lua, spans cells x 310-320.
        static PutSetSuperPit PlacePit(WorldSceneManager world)
        {
            var pitGo = Lua("return Syvelio.Common.CSharpInterface.loadGameObject('Prefabs/World/Building/superPit')")[0];
            var uiGo = new GameObject("placingUI");
            uiGo.AddComponent<Canvas>();
            var data = (LuaTable)Lua(@"local pit, ui = ...
                PitMoves = {}
                ClickStateChecks = 0
                MapManager.UpdateUserAllianceID(5)
                MapManager.UpdateFortArea(1, 100, 315, 314, 10, 5)
                return { SuperPitObj = pit, UIObj = ui, CellColliderPath = 'Prefabs/World/Buildings/superPit_grid',
                    PosX = 9300, PosY = 9300, Weight = 2, Height = 2, Speed = 1,
                    DragChangeCallBack = function(x, z) PitMoves[#PitMoves + 1] = x .. ',' .. z end,
                    OtherClickCallBack = function() PitEnded = true end,
                    UpdateClickState = function() ClickStateChecks = ClickStateChecks + 1 end }", pitGo, uiGo)[0];
            Lua("SDK.Lib.Ctx.instance().DragSuperPit:AddBuilding(...)", data);
            var drag = SDK.Lib.Ctx.m_instance.DragSuperPit;
            EngineHost.RunFrames(1, Dt);
            return drag;
        }

        [Fact]
        public void ASuperPitDragSnapsToCellsAsksLuaAboutTheOwnFortIslandAndATapEndsIt()
        {
            var world = EnterWorld(Cell(310, 310));
            var drag = PlacePit(world);
            var grids = drag.Go.GetComponentsInChildren<SuperPitCellCollider>();
            Assert.Equal(4, grids.Length);

            // Off the own fort island every grid shows it cannot be placed, before Lua hears the cell.
            drag.onDrag(world.sceneCamera.WorldToScreenPoint(Cell(305, 314)));
            Assert.All(grids, g => Assert.True(g.IsTrigger && g.ObjUnable.activeSelf && !g.ObjNoraml.activeSelf));
            Assert.False(drag.IsCellEmpty());
            Assert.Equal(4, Convert.ToInt32(Lua("return ClickStateChecks")[0]));

            // Within half a cell of (312,314) the pit snaps there.
            drag.onDrag(world.sceneCamera.WorldToScreenPoint(Cell(312, 314) + new Vector3(10, 0, -12)));
            Assert.Equal("305,314;312,314", Lua("return table.concat(PitMoves, ';')")[0]);
            Assert.Equal(new Vector3(312 * Ratio, 12, 314 * Ratio), drag.Go.transform.localPosition);

            // A tap on the map ends the placement and tells Lua.
            Touch(TouchPhase.Began, 5, 5);
            Touch(TouchPhase.Ended, 5, 5);
            Input.SetTouches();
            Assert.False(drag.isPutting());
            Assert.Equal(true, Lua("return PitEnded")[0]);
        }

        [Fact]
        public void ASuperPitCellIsFreeOnlyInsideTheOwnFortOnTheIslandWithNothingElseInIt()
        {
            var world = EnterWorld(Cell(310, 310));
            var drag = PlacePit(world);
            var grids = drag.Go.GetComponentsInChildren<SuperPitCellCollider>();
            var inside = world.sceneCamera.WorldToScreenPoint(Cell(312, 314));
            drag.onDrag(inside);
            var grid = grids[0];
            Assert.True(grid.IsTrigger);

            // The engine's trigger messages: the big island frees the cell, the ground is ignored, a rock blocks it.
            var island = new GameObject("island") { tag = "BigIsland" }.AddComponent<BoxCollider>();
            var rock = new GameObject("rock").AddComponent<BoxCollider>();
            Lua("ClickStateChecks = 0");
            grid.SendMessage("OnTriggerEnter", island);
            Assert.False(grid.IsTrigger);
            Assert.True(grid.ObjNoraml.activeSelf && !grid.ObjUnable.activeSelf);
            grid.SendMessage("OnTriggerEnter", new GameObject("groundLayer").AddComponent<BoxCollider>());
            Assert.False(grid.IsTrigger);
            grid.SendMessage("OnTriggerEnter", rock);
            Assert.True(grid.IsTrigger && grid.ObjUnable.activeSelf);
            grid.SendMessage("OnTriggerExit", rock);
            Assert.False(grid.IsTrigger);
            Assert.Equal(3, Convert.ToInt32(Lua("return ClickStateChecks")[0]));
            Assert.False(drag.IsCellEmpty());
            for (int i = 1; i < grids.Length; i++)
            {
                grids[i].SendMessage("OnTriggerEnter", island);
            }
            Assert.True(drag.IsCellEmpty());

            // Dragged out of the fort the cell is blocked and deaf to triggers; back inside it is free again.
            drag.onDrag(world.sceneCamera.WorldToScreenPoint(Cell(305, 314)));
            Assert.True(grid.IsTrigger && grid.ObjUnable.activeSelf);
            grid.SendMessage("OnTriggerEnter", rock);
            drag.onDrag(inside);
            Assert.False(grid.IsTrigger);
            Assert.True(drag.IsCellEmpty());
        }

        [Fact]
        public void ABossPlacementSnapsToCellsIsPlacedOnlyOnFreeCellsAndPansAtTheScreenEdgeUntilATapEndsIt()
        {
            var world = EnterWorld(Cell(310, 310));
            var data = (LuaTable)Lua(@"BossPuts = {}
                return { prefabPath = 'Prefabs/World/MonsterBoss/monsterBoss', uiPrefabPath = 'Prefabs/World/MonsterBoss/UI_MonsterBossPut',
                    RealLv = 7, PutCallback = function(x, z) BossPuts[#BossPuts + 1] = x .. ',' .. z end, CancelCallback = function() end }")[0];
            Lua("SDK.Lib.Ctx.instance().DragBoss:AddBuilding(...)", data);
            var boss = SDK.Lib.Ctx.m_instance.DragBoss;
            EngineHost.RunFrames(1, Dt);
            Assert.Same(boss.Go, Lua("return SDK.Lib.Ctx.instance():getMonsterBossGo('BossGo')")[0]);
            Assert.Same(world.SceneRootGo.transform, boss.transform.parent);
            Assert.Equal("7", boss.Go.transform.Find("ui/UI_Root/UIS/BaseInfo/LvBg/Lv").GetComponent<TextMesh>().text);
            var play = boss.UiGo.transform.Find("UIS/btGroup/playBtn").GetComponent<UnityEngine.UI.Button>();
            Assert.True(play.interactable);

            // The boss takes the cell the point lies in (not the nearest); a rock in a grid cell turns the button off.
            boss.onDrag(world.sceneCamera.WorldToScreenPoint(Cell(312, 314) + new Vector3(27, 0, 12)));
            Assert.Equal(new Vector3(312 * Ratio, 0, 314 * Ratio), boss.Go.transform.localPosition);
            var grids = boss.Go.GetComponentsInChildren<CellCollider>();
            var rock = new GameObject("rock").AddComponent<BoxCollider>();
            grids[1].SendMessage("OnTriggerEnter", rock);
            Assert.False(play.interactable);
            grids[1].SendMessage("OnTriggerExit", rock);
            Assert.True(play.interactable);
            ExecuteEvents.Execute<IPointerClickHandler>(play.gameObject, new PointerEventData(EventSystem.current), (h, d) => h.OnPointerClick((PointerEventData)d));
            Assert.Equal("312,314", Lua("return table.concat(BossPuts, ';')")[0]);

            // A finger held at the left edge pans the camera two units a frame; letting go is a tap, which
            // ends the placement and the panning.
            var before = Focus(world);
            Touch(TouchPhase.Began, 50, 360);
            for (int i = 0; i < 9; i++)
            {
                Touch(TouchPhase.Stationary, 50, 360);
            }
            Assert.Equal(20, Vector3.Distance(before, Focus(world)), 2);
            Touch(TouchPhase.Ended, 50, 360);
            Input.SetTouches();
            var after = Focus(world);
            EngineHost.RunFrames(5, Dt);
            Assert.False(boss.isPutting());
            Assert.True(boss.Go == null);
            Assert.Null(world.GetComponent<MonsterBossCameraCtrl>());
            Assert.Equal(after, Focus(world));
        }

        [Fact]
        public void LuaSavesSettingsThroughTheSdkContextAndReadsThemBack()
        {
            GameHost.Start();
            TSingleton<LuaManager>.TryResetInstance();
            LuaManager.Instance.InitLua();
            // What ManagerInit does: the SDK context with its settings store.
            SDK.Lib.Ctx.instance().init();

            var read = Lua(@"local settings = SDK.Lib.Ctx.instance().m_systemSetting
                settings:SavaPlayerPrefsInt('guideStep', 7)
                settings:setString('lastServer', 'S3')
                return settings:GetPlayerPrefsInt('guideStep', 0), settings:GetPlayerPrefsInt('unset', 4), settings:getString('lastServer'), settings:getString('unset')");

            Assert.Equal(new object[] { 7.0, 4.0, "S3", null }, read);
            Assert.Equal(7, PlayerPrefs.GetInt("guideStep", 0));
            Assert.Equal("S3", PlayerPrefs.GetString("lastServer"));
        }

        [Fact]
        public void TheMapNumbersItsAreasFromOneAndWrapsAtItsEdges()
        {
            var world = EnterWorld(Cell(10, 10));
            var model = world.sceneModel;
            // 60-cell land areas, 20 a side: ids count from 1 along x, and invert.
            Assert.Equal(new CPoint(20, 20), model.WorldAreaCount);
            Assert.Equal(1u + 3 + 7 * 20, model.getPosAreaID(Cell(200, 430)));
            Assert.Equal(new CPoint(3, 7), model.getLandCoordByAreaID(1u + 3 + 7 * 20));
            Assert.Equal(Cell(180, 420), model.getAreaBLPos(1u + 3 + 7 * 20));

            // Land 19 is next to land 0 on both sides of either axis.
            Assert.True(world.IsInCurrentArea(Cell(1190, 10)));
            Assert.True(world.IsInCurrentArea(Cell(10, 1190)));
            Assert.False(world.IsInCurrentArea(Cell(130, 10)));
        }

        [Fact]
        public void AMarchRouteIsInViewWhenItCrossesTheViewRectEdgesIncluded()
        {
            var view = new Rect(0, 0, 100, 100);
            Assert.True(CohenSutherlandLineClip.LineIntersect(new Vector2(-50, 50), new Vector2(150, 50), view));
            Assert.True(CohenSutherlandLineClip.LineIntersect(new Vector2(100, -10), new Vector2(100, 200), view));
            Assert.False(CohenSutherlandLineClip.LineIntersect(new Vector2(-50, 150), new Vector2(150, 250), view));
        }

        [Fact]
        public void AMarchsTypeSaysWhetherItFiresMissilesTurnsAroundOrGoesHome()
        {
            EnterWorld(Cell(10, 10));
            // A plunder (6) of one's own (owner flag 101) fires missiles but does not turn around; someone
            // else's does neither; flag 2 is the way home, its ends swapped.
            var own = March("m2", 1010006, 2, -1, 1000);
            Assert.True(own.MarchTypeCanLaunchMissile);
            Assert.False(own.MarchTypeCanTurnAround);
            Assert.True(own.IsReturn);
            Assert.Equal(Cell(310, 300) + WorldCellInfoUnit(), own.Start);
            var theirs = March("m3", 1020006, 1, -1, 1000);
            Assert.False(theirs.MarchTypeCanLaunchMissile);
            Assert.False(theirs.IsReturn);
        }

        static Vector3 Focus(WorldSceneManager world)
        {
            var focus = world.GetWorldCameraFocusPos();
            focus.y = 0;
            return focus;
        }

        [Fact]
        public void TheCameraSlidesAtTheGivenSpeedAndTweensItsSize()
        {
            var world = EnterWorld(Cell(300, 300));

            // 20 cells (600 units) at 300 units a second take two seconds; the tiles follow the focus.
            world.focusTargetWithSlideSpeed(Cell(320, 300), 300);
            EngineHost.RunFrames(30, Dt);
            Assert.InRange(Focus(world).x, Cell(300, 300).x + 50, Cell(320, 300).x - 50);
            EngineHost.RunFrames(35, Dt);
            Assert.True(Vector3.Distance(Cell(320, 300), Focus(world)) < 0.5f, "focus at " + Focus(world));
            Assert.Equal(WorldMiniLandManager.ConvertWorldPosToMiniCoord(Cell(320, 300)), TSingleton<WorldMiniLandManager>.Instance.CurrentFocusCoord);

            // A slide past the map's edge ends on the edge.
            world.focusTargetWithSlideSpeed(Cell(320, -10), Vector3.Distance(Cell(320, 300), Cell(320, -10)));
            EngineHost.RunFrames(35, Dt);
            Assert.True(Vector3.Distance(Cell(320, 0), Focus(world)) < 0.5f, "focus at " + Focus(world));

            world.tweenCameraSize(400, 200, 1, null);
            EngineHost.RunFrames(15, Dt);
            Assert.InRange(world.sceneCamera.orthographicSize, 250, 350);
            EngineHost.RunFrames(20, Dt);
            Assert.Equal(200, world.sceneCamera.orthographicSize);
        }

        static void Drag(float fromY, float toY)
        {
            Touch(TouchPhase.Began, 640, fromY);
            for (float y = fromY; Math.Abs(y - toY) > 1; y += Math.Sign(toY - fromY) * 50)
            {
                Touch(TouchPhase.Moved, 640, y);
            }
            Touch(TouchPhase.Ended, 640, toY);
            Input.SetTouches();
            EngineHost.RunFrames(30, Dt);
        }

        [Fact]
        public void APinchZoomsDragsAreCountedForLuaTheMapEdgeStopsTheFocusAndTheDragLockHoldsIt()
        {
            var world = EnterWorld(Cell(10, 10));
            // The world view Lua opened when the world loaded.
            var view = UIWorldViewComp.Instance;

            // Two fingers spreading 100 px zoom in by half of it.
            Touch(TouchPhase.Began, 600, 360);
            Input.SetTouches(new Touch { position = new Vector2(600, 360), phase = TouchPhase.Stationary }, new Touch { position = new Vector2(700, 360), phase = TouchPhase.Began });
            EngineHost.RunFrames(1, Dt);
            Input.SetTouches(new Touch { position = new Vector2(550, 360), phase = TouchPhase.Moved }, new Touch { position = new Vector2(750, 360), phase = TouchPhase.Moved });
            EngineHost.RunFrames(1, Dt);
            Input.SetTouches();
            EngineHost.RunFrames(1, Dt);
            Assert.Equal(350, world.sceneCamera.orthographicSize);

            // Lua hears of the second counted drag; pulling the map down the screen ends on its corner.
            var counted = (LuaFunction)Lua("DragsCounted = 0; return function() DragsCounted = DragsCounted + 1 end")[0];
            world.UnbaleDragCount(true);
            world.SetDragCount(2);
            world.InitDragCountEvent(counted);
            Drag(400, 100);
            Assert.Equal(0, Convert.ToInt32(Lua("return DragsCounted")[0]));
            Drag(400, 100);
            Assert.Equal(1, Convert.ToInt32(Lua("return DragsCounted")[0]));
            Assert.True(Vector3.Distance(Vector3.zero, Focus(world)) < 0.5f, "focus at " + Focus(world));
            Assert.Equal("0", view.xInput.text);
            Assert.Equal("0", view.yInput.text);

            // Locked by Lua (a guide step): the home mark hides and drags leave the camera where it is.
            Assert.True(view.homeMarkGroupTrans.gameObject.activeSelf);
            Lua("WorldSceneManager.instance:SetDragLock(true)");
            Assert.False(view.homeMarkGroupTrans.gameObject.activeSelf);
            Drag(100, 400);
            Assert.True(Vector3.Distance(Vector3.zero, Focus(world)) < 0.5f, "focus at " + Focus(world));
            Lua("WorldSceneManager.instance:SetDragLock(false)");
            Drag(100, 400);
            Assert.True(Focus(world).x > 300);
        }

        [Fact]
        public void ClickTargetPicksWhatLandsAtTheScreenCentreAndTheMinimapFocusesItsPoint()
        {
            var world = EnterWorld(Cell(300, 300));
            SendRows(world, 1, "{id=101, type=1, cellX=310, cellY=305, tid=0}");
            EngineHost.RunFrames(3, Dt);
            var home = world.SceneRootGo.transform.Find("101").GetComponent<WorldMapHome>();
            var model = home.GetComponentInChildren<BoxCollider>().transform.position;

            // A focus with a Lua callback hands Lua the point 15 frames on (the server's path refresh) and picks nothing.
            world.FocusTargetWithAction(model, (LuaFunction)Lua("return function(pos) FocusedAt = pos end")[0]);
            EngineHost.RunFrames(20, Dt);
            Assert.NotNull(Lua("return FocusedAt")[0]);
            Assert.False(home.IsSelected);

            // A click target does pick, after the same wait.
            world.focusTarget(Cell(300, 300));
            Lua("WorldSceneManager.instance:ClickTarget(...)", model);
            EngineHost.RunFrames(10, Dt);
            Assert.False(home.IsSelected);
            EngineHost.RunFrames(10, Dt);
            Assert.True(home.IsSelected);
            Assert.Same(home.CellInfo, global::World.WorldCellManager.Instance.CurrentCellInfo);

            // One two areas away picks once the server has ended the area refresh and the area's rows are loaded.
            Lua("WorldSceneManager.instance:ClickTarget(...)", model + Cell(140, 0));
            EngineHost.RunFrames(2, Dt);
            SendRows(world, 1, "{id=102, type=1, cellX=450, cellY=305, tid=0}");
            Lua("WorldSceneManager.instance:OnRetAreaEntityRefreshState(1)");
            Assert.False(home.IsSelected);
            EngineHost.RunFrames(3, Dt);
            var far = world.SceneRootGo.transform.Find("102").GetComponent<WorldMapHome>();
            Assert.True(far.IsSelected);

            // The minimap is 1228.8 units for 1200 cells: a press at its local (512, 256) goes to cell (500, 250).
            var map = new GameObject("miniMap", typeof(RectTransform));
            map.transform.SetParent(uGUI_Init.GetInstance().MainUIRootChild.transform, false);
            var rect = (RectTransform)map.transform;
            rect.pivot = Vector2.zero;
            rect.sizeDelta = new Vector2(1228.8f, 1228.8f);
            var camera = uGUI_LuaManager.GetInstance().getUICamera();
            rect.position = camera.transform.position + camera.transform.forward * 100;
            rect.rotation = camera.transform.rotation;
            Input.mousePosition = RectTransformUtility.WorldToScreenPoint(camera, rect.TransformPoint(new Vector3(512, 256, 0)));
            Assert.True(world.OnMiniMapBtnClick(map));
            EngineHost.RunFrames(2, Dt);
            Assert.True(Vector3.Distance(Cell(500, 250), Focus(world)) < 1f, "focus at " + Focus(world));
            Assert.False(far.IsSelected);
        }

        [Fact]
        public void StationArmiesStandOnTheirCellAndLeaveByIdOrByOwner()
        {
            EnterWorld(Cell(300, 300));
            Lua(@"for _, r in ipairs({ { 's1', 8, 310 }, { 's2', 9, 320 }, { 's3', 8, 330 } }) do
                World.WorldStationArmyManager.Instance:AddStationArmy(r[1], { uniqueID = r[1], attID = r[2], attName = 'x', defX = r[3], defY = 305 })
            end");

            var root = global::World.WorldStationArmyManager.Instance.transform;
            Assert.Equal(3, root.childCount);
            var first = root.GetChild(0).GetComponent<global::World.WorldMapStationArmy>();
            Assert.Equal(Cell(310, 305) + WorldCellInfoUnit(), first.transform.position);
            Assert.Equal(global::World.WorldCellInfo.WorldCellType.Army, first.CellInfo.CellType);

            var armies = new[] { root.GetChild(0), root.GetChild(1), root.GetChild(2) };
            Lua("World.WorldStationArmyManager.Instance:RemoveStationArmy('s2')");
            Assert.True(armies[1] == null);
            Assert.False(armies[0] == null);
            Lua("World.WorldStationArmyManager.Instance:RemoveStationArmyByCharid(8)");
            Assert.True(armies[0] == null && armies[2] == null);
        }

        [Fact]
        public void ADefeatEffectShowsOnTheEntityFacingThePlayerAndGoesAfterThreeSeconds()
        {
            var world = EnterWorld(Cell(300, 300));
            SendRows(world, 1, "{id=101, type=1, cellX=310, cellY=300, tid=0}");
            EngineHost.RunFrames(3, Dt);
            var home = world.SceneRootGo.transform.Find("101");

            Lua("WorldTrackRoadManager.Instance:AddArmyFallToWorld('3', ...)", home.gameObject);
            Transform fx = null;
            foreach (var t in home.GetComponentsInChildren<Transform>())
            {
                if (t.name == "FX/FX_3_shibai") fx = t;
            }
            Assert.NotNull(fx);
            Assert.Equal(home.position, fx.position);
            Assert.True(Vector3.Dot(fx.forward, (PlayerInfo.Current.CyclePosition - fx.position).normalized) > 0.999f);

            EngineHost.RunFrames(95, Dt);
            Assert.True(fx == null);
        }

        [Fact]
        public void AtlantisBuildsItsThroneAndTowersWhenTheFocusReachesItAndTellsLua()
        {
            var world = EnterWorld(Cell(300, 300));
            var atlantis = TSingleton<AtlantisManager>.Instance;
            Lua(@"atlantisModels = {}
                MapManager.OnAtlantisModelReady = function(id, go) atlantisModels[id] = go end
                Syvelio.Common.CSharpInterface.CreateAtlantisWorld({
                { id = 0, prefabPath = 'Prefabs/World/Building/throne', rotate = 0, cellX = 600, cellY = 600 },
                { id = 3, prefabPath = 'Prefabs/World/Building/throneTower', rotate = 90, cellX = 590, cellY = 610 } })");
            world.focusTarget(Cell(400, 400));
            EngineHost.RunFrames(5, Dt);
            Assert.Equal(0, atlantis.AtlantisRoot.childCount);

            // Inside cells 550-650: the throne, then a tower a frame later, each announced to Lua.
            world.focusTarget(Cell(600, 600));
            EngineHost.RunFrames(6, Dt);
            var throne = atlantis.AtlantisRoot.Find("FakeThroneParent").GetChild(0).GetComponent<global::World.WorldMapThrone>();
            Assert.Equal(Cell(600, 600), throne.transform.position);
            Assert.Equal(global::World.WorldCellInfo.WorldCellType.Throne, throne.CellInfo.CellType);
            var tower = atlantis.AtlantisRoot.Find("atlantisTower_3").GetComponent<WorldMapThroneTower>();
            Assert.Equal(Cell(590, 610), tower.transform.localPosition);
            Assert.Equal(90, tower.transform.Find("model_Root").localEulerAngles.y, 3);
            Assert.Equal(global::World.WorldCellInfo.WorldCellType.ProtectTower, tower.CellInfo.CellType);
            Assert.Same(throne.gameObject, Lua("return atlantisModels[0]")[0]);
            Assert.Same(tower.gameObject, Lua("return atlantisModels[3]")[0]);
        }

        [Fact]
        public void AMonsterMarchsCardTurnsToTheCameraAfterItShows()
        {
            EnterWorld(Cell(300, 300));
            var march = March("m5", 12, 1, -1, 1000);
            Transform card = null;
            foreach (var t in march.Army.ArmyRoot.GetComponentsInChildren<Transform>())
            {
                if (t.name == "ui") card = t;
            }
            Assert.Equal("5", card.Find("UI_Root/UIS/BaseInfo/LvBg/Lv").GetComponent<TextMesh>().text);

            EngineHost.RunFrames(12, Dt);
            Assert.Equal(Mathf.Repeat(225 - card.parent.eulerAngles.y, 360), card.localEulerAngles.y, 2);
            Assert.Equal(new Vector3(-1, 0, 0), card.Find("UI_Root/UIS/BaseInfo/LvBg").localPosition);
        }

        // The input module's pointer events on one object.
        static void PointerDown(GameObject go, PointerEventData data)
        {
            ExecuteEvents.Execute<IPointerDownHandler>(go, data, (h, d) => h.OnPointerDown((PointerEventData)d));
        }

        static void PointerEnter(GameObject go, PointerEventData data)
        {
            ExecuteEvents.Execute<IPointerEnterHandler>(go, data, (h, d) => h.OnPointerEnter((PointerEventData)d));
        }

        static void PointerExit(GameObject go, PointerEventData data)
        {
            ExecuteEvents.Execute<IPointerExitHandler>(go, data, (h, d) => h.OnPointerExit((PointerEventData)d));
        }

        [Fact]
        public void ResourcePopsCollectWhileAPressThatWentDownOnOneSlidesOffThem()
        {
            EnterWorld(Cell(300, 300));
            var pops = new[] { new GameObject("popA").AddComponent<EntityPopUI>(), new GameObject("popB").AddComponent<EntityPopUI>() };
            Lua(@"Collected = {}
                for i, pop in ipairs({...}) do
                    pop:SetUIPopType(2)
                    pop:SetSlideCollectCall(function() Collected[#Collected + 1] = i end)
                end", pops[0], pops[1]);
            var pointer = new PointerEventData(EventSystem.current);

            // Sliding over a pop without having pressed on one collects nothing.
            PointerExit(pops[0].gameObject, pointer);
            // Down on A, slide off A, across B and off it: both collect.
            Touch(TouchPhase.Began, 100, 100);
            PointerDown(pops[0].gameObject, pointer);
            PointerExit(pops[0].gameObject, pointer);
            PointerEnter(pops[1].gameObject, pointer);
            PointerExit(pops[1].gameObject, pointer);
            Assert.Equal("1,2", Lua("return table.concat(Collected, ',')")[0]);

            // Once the touch ends the next slide collects nothing.
            Touch(TouchPhase.Ended, 300, 100);
            Input.SetTouches();
            PointerExit(pops[1].gameObject, pointer);
            Assert.Equal("1,2", Lua("return table.concat(Collected, ',')")[0]);
        }

        [Fact]
        public void DamageTextsPopAtMostThreeAtOnceAndGoAfterTheirTime()
        {
            GameHost.Start();
            var unit = new GameObject("unit");
            var template = Child(unit, "damage").AddComponent<TextMesh>();
            template.gameObject.SetActive(false);
            var hp = unit.AddComponent<HpDamage>();
            hp.damageTextTemplate = template;
            hp.popTime = 0.5f;
            hp.stayTime = 0.5f;
            EngineHost.RunFrames(1, Dt);

            hp.TriggerDamage(10);
            hp.TriggerDamage(20);
            hp.TriggerDamage(30);
            hp.TriggerDamage(40);
            var texts = unit.GetComponentsInChildren<TextMesh>();
            Assert.Equal(new[] { "-20", "-30", "-40" }, Array.ConvertAll(texts, t => t.text).OrderBy(t => t).ToArray());
            EngineHost.RunFrames(10, Dt);
            Assert.All(texts, t => Assert.True(t.transform.localPosition.y > 5));

            EngineHost.RunFrames(30, Dt);
            Assert.Empty(unit.GetComponentsInChildren<TextMesh>());
        }

        [Fact]
        public void TheSceneryMovesTheBridgeOpensTheBirdsFlyTheirPathAndTheWaterScrolls()
        {
            GameHost.Start();
            // The home island's bridge, opened and closed by the ship's animation events.
            var bridge = Child(Child(Child(Child(new GameObject("HomeScene"), "island_l_02"), "island_l_02"), "bridge"), "FX_Brige").AddComponent<Animator>();
            var ship = new GameObject("ship");
            var shipAnimator = ship.AddComponent<Animator>();
            ship.AddComponent<AnimShip>();
            EngineHost.RunFrames(1, Dt);
            ship.SendMessage("OperateBridge", 1);
            Assert.True(bridge.GetBool("open"));
            shipAnimator.SetBool("moveIn", true);
            ship.SetActive(false);
            Assert.False(bridge.GetBool("open"));
            Assert.False(shipAnimator.GetBool("moveIn"));

            // A bird flies its named path at its speed after its delay, flapping a second after it shows.
            var bird = new GameObject("bird");
            bird.SetActive(false);
            var wings = bird.AddComponent<Animation>();
            var path = bird.AddComponent<iTweenPath>();
            path.pathName = "gulls";
            path.nodes = new List<Vector3> { Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 0, 10) };
            var fly = bird.AddComponent<BirdFly>();
            fly.speed = 10;
            fly.delay = 0.5f;
            bird.SetActive(true);
            EngineHost.RunFrames(45, Dt);
            Assert.True(wings.isPlaying);
            Assert.True(Vector3.Distance(new Vector3(10, 0, 0), bird.transform.position) < 1f, "bird at " + bird.transform.position);

            // The water's normal map scrolls a hundredth of its speed a frame.
            var water = new GameObject("water");
            var surface = water.AddComponent<MeshRenderer>();
            surface.sharedMaterial = new Material(Shader.Find("water"));
            water.AddComponent<WaterV2UV>();
            EngineHost.RunFrames(50, Dt);
            Assert.True(Vector2.Distance(0.5f * new Vector2(0.06f, 0.03f), surface.material.GetTextureOffset("_NormalTex")) < 1e-4f);
        }

        static Vector3 WorldCellInfoUnit()
        {
            return global::World.WorldCellInfo.UnitOffset * Ratio;
        }
    }
}
