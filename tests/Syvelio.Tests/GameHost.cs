using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Syvelio.Tests
{
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection { }

    /// <summary>A fresh engine for each test: no objects, time at zero, the repo's Assets folder, an empty sandbox.</summary>
    public static class GameHost
    {
        public static readonly string Repo = FindRepo();
        public static readonly string Assets = Path.Combine(Repo, "004_Syvelio", "Assets");

        public static void Start()
        {
            EngineHost.Reset();
            var sandbox = Path.Combine(Path.GetTempPath(), "syvelio-test-" + Guid.NewGuid().ToString("N"));
            EngineHost.Configure(Assets, sandbox);
        }

        static string FindRepo()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "Syvelio.csproj"))) return dir.FullName;
            throw new DirectoryNotFoundException("Syvelio.csproj not found above " + AppContext.BaseDirectory);
        }
    }
}
