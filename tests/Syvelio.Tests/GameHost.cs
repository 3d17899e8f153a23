using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

namespace Syvelio.Tests
{
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection { }

    /// <summary>A fresh engine for each test: no objects, time at zero, the repo's Assets folder, an empty sandbox, no game singletons.</summary>
    public static class GameHost
    {
        public static readonly string Repo = FindRepo();
        public static readonly string Assets = Path.Combine(Repo, "Syvelio", "Assets");

        /// <summary>The loopback port of the stand-in HTTP server that tests start: the game's HTTP goes through it
        /// as through the http_proxy setting, so the server list host named in the code is never reached.</summary>
        public static readonly int HttpPort = FreePort();

        static readonly string Sandbox = Path.Combine(Path.GetTempPath(), "syvelio-test-" + Guid.NewGuid().ToString("N"));

        static GameHost()
        {
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + HttpPort);
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static void Start()
        {
            ResetSingletons();
            Syvelio.Res.AssetBundleManager.DeleteInstance();
            Syvelio.Scene.GameSceneManager.Instance.Clear();
            Syvelio.Home.BuildingManager.Instance.Clear();
            Syvelio.World.Entity.EntityDataManager.Instance.Clear();
            SDK.Lib.Ctx.m_instance = null;
            EngineHost.Reset();
            // One sandbox for the process, as the device has one persistentDataPath (the game keeps the first it
            // sees); emptied for each test, as on a fresh install.
            if (Directory.Exists(Sandbox)) Directory.Delete(Sandbox, true);
            EngineHost.Configure(Assets, Sandbox);
        }

        /// <summary>Runs a Lua chunk (its arguments are `...`) in the game's own Lua state, as the game's scripts would.</summary>
        public static object[] Lua(string chunk, params object[] args)
        {
            if (!LuaManager.getInstance().IsInited) LuaManager.getInstance().InitLua();
            var f = (LuaInterface.LuaFunction)LuaManager.getInstance().CallFunction("load", chunk)[0];
            return f.Call(args);
        }

        // Drops the game's plain singletons (TSingleton<T>), as a fresh start of the program would have none.
        static void ResetSingletons()
        {
            var game = typeof(Syvelio.Common.TSingleton<>).Assembly;
            foreach (var type in game.GetTypes().Where(t => !t.IsAbstract && !t.ContainsGenericParameters))
            {
                var baseType = type.BaseType;
                bool derived = baseType != null && baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(Syvelio.Common.TSingleton<>);
                if (!derived && type != typeof(VersionManager) && type.Name != "NetQueue") continue;
                var singleton = typeof(Syvelio.Common.TSingleton<>).MakeGenericType(type);
                try { singleton.GetMethod("TryResetInstance").Invoke(null, null); }
                catch (TargetInvocationException) { }
                singleton.GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }

        static string FindRepo([CallerFilePath] string source = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", ".."));
        }
    }
}
