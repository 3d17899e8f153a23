/*
 * Exercises the Lua bridge inside the engine host. Every test starts from a freshly initialised
 * Lua state, then runs chunks through GameHost.Lua, which passes C# values in as the chunk's
 * varargs and returns the chunk's results as an object array. Lua numbers come back as doubles, so
 * counts and fields are compared against values such as 0.0 and 1.5. The tests cover script
 * loading, function calls, enums, tasks, error propagation, timers and UI text that is filled from
 * Lua.
 */
using System.Threading;
using LuaInterface;
using Net;
using Syvelio.Common;
using Syvelio.GameState;
using Syvelio.Network;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Syvelio.Tests.GameHost;

namespace Syvelio.Tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one after another, so these tests never overlap
    /// with other Engine tests that use the same singletons.
    /// </summary>
    [Collection("Engine")]
    public class LuaTests
    {
        public LuaTests()
        {
            GameHost.Start();
            // Resetting before InitLua drops globals left by an earlier test. Clearing the timers
            // stops an earlier test's Lua timers from firing during this test's ticks.
            TSingleton<LuaManager>.TryResetInstance();
            TimerManager.Instance.Clear();
            LuaManager.getInstance().InitLua();
        }

        [Fact]
        public void ResetAndInitLuaAgainStartsAFreshStateThatRunsTheScripts()
        {
            Lua("leftover = 1");

            TSingleton<LuaManager>.TryResetInstance();
            LuaManager.getInstance().InitLua();

            // A nil global arrives as null, which shows that the reset dropped the old state.
            // AreaWidth arrives as the double 60.0, which shows that the scripts ran again.
            Assert.Null(Lua("return leftover")[0]);
            Assert.Equal(60.0, LuaManager.getInstance().GetTable("MapManager")["AreaWidth"]);
        }

        [Fact]
        public void CallFunctionReturnsTheLuaResultAndNullForAMissingFunction()
        {
            Assert.Equal("服务器维护中，请稍后再试", LuaManager.getInstance().CallFunction("AccountManager.GetServerStatusText", 3)[0]);
            // A name that resolves to no Lua function gives null, not an empty array and not an
            // exception.
            Assert.Null(LuaManager.getInstance().CallFunction("MapManager.NoSuchFunction", 1));
        }

        [Fact]
        public void TheGatewayLoginSuccessMessageMakesLuaEnterGameWorld()
        {
            // The boot object, as the boot scene holds it; GameWorld loads its scene through it.
            new GameObject("AssetBundleLoader").AddComponent<Syvelio.Res.AssetBundleLoader>();
            // The Lua managers have to be set up first so that a handler exists when the
            // login-success message arrives.
            LuaManager.getInstance().CallFunction("initManagers");
            var message = new UMessage();
            message.WriteHead(msg.NETMSG.S2C_RET_SERVERLOGINSUCCESS);

            // Only the head has been written, so the message id alone selects the Lua handler.
            TSingletonMono<NetManager>.Instance.RecvToLua(message);

            Assert.Equal("GameWorldState", Root.Instance.GameStateConroller.CurrentState.GetType().Name);
        }

        [Fact]
        public void LuaCallsAMethodAndWritesAFieldOfARealComponent()
        {
            var beat = new GameObject("beat").AddComponent<UIBeat>();

            // The component enters as the vararg. beatSpeed crosses into Lua and back as a double,
            // so it is compared with 0.5 rather than 0.5f.
            object[] r = Lua("local beat = ...; beat.scale = 1.5; beat:Beat(); return beat.beatSpeed", beat);

            Assert.Equal(1.5f, beat.scale);
            Assert.Equal(0.5, r[0]);
            // Three frames of 0.1 s let the effect of Beat() show up in the transform's scale.
            EngineHost.RunFrames(3, 0.1f);
            Assert.True(beat.transform.localScale.x > 1f);
        }

        [Fact]
        public void EnumValuesRoundTripBetweenLuaAndCSharp()
        {
            // IntToEnum(7) turns a plain int into the enum type. The C# enum passed in must
            // compare equal to the same constant as Lua names it.
            object[] r = Lua("local s = ...; return Syvelio.GameState.GameStateEnum.GameWorld, Syvelio.GameState.GameStateEnum.IntToEnum(7), s == Syvelio.GameState.GameStateEnum.Login", GameStateEnum.Login);

            Assert.Equal(GameStateEnum.GameWorld, r[0]);
            Assert.Equal((GameStateEnum)7, r[1]);
            Assert.Equal(true, r[2]);
        }

        [Fact]
        public void ATaskContinuesWithALuaFunction()
        {
            object[] r = Lua("local t = GG.ServiceFramework.CompletedTask.New('done'); return t:Continue(function(task) return task.Result .. '!' end).Result");

            Assert.Equal("done!", r[0]);
        }

        [Fact]
        public void AnErrorInsideAWrappedCallComesBackAsALuaError()
        {
            var beat = new GameObject("beat").AddComponent<UIBeat>();

            // The wrapped call fails on the C# side and reaches the test as a LuaException. Its
            // message mentions the boolean type involved in the call.
            var e = Assert.Throws<LuaException>(() => Lua("local beat = ...; beat:AutoBeat(1)", beat));

            Assert.Contains("boolean", e.Message);
        }

        [Fact]
        public void ALuaTimerFiresOnceTheServerTimePassesItsEnd()
        {
            // The end is set just past the current server time, so the first Tick comes too early
            // to fire the timer.
            uint end = GameTime.Instance.GetServerTime() + 1;
            Lua("fired = 0; Syvelio.Common.TimerManager.Instance:AddTimer('t', ..., function() fired = fired + 1 end)", (int)end);

            TimerManager.Instance.Tick();
            Assert.Equal(0.0, Lua("return fired")[0]);

            // Polls until the server clock has moved past the end, sleeping 50 ms between reads.
            while (GameTime.Instance.GetServerTime() <= end)
            {
                Thread.Sleep(50);
            }
            // Two ticks after the end must still leave fired at 1.0, so the timer fires once and
            // is then gone.
            TimerManager.Instance.Tick();
            TimerManager.Instance.Tick();
            Assert.Equal(1.0, Lua("return fired")[0]);
        }

        [Fact]
        public void ALanguageTextTakesItsTextFromLua()
        {
            var go = new GameObject("label");
            var text = go.AddComponent<Text>();
            go.AddComponent<UILangText>().tid = "loadingtips1";

            // One frame lets UILangText look up its tid in Lua and write the result into the Text
            // on the same object.
            EngineHost.Frame(0.1f);

            Assert.Equal("正在加载，请稍候", text.text);
        }
    }
}
