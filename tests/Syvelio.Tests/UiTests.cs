using System;
using System.Collections;
using System.Threading;
using LuaInterface;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

namespace Syvelio.Tests
{
    [Collection("Engine")]
    public class UiTests : IDisposable
    {
        readonly LuaState lua;

        public UiTests()
        {
            GameHost.Start();
            Syvelio.Common.TSingletonMono<uGUI_Init>.TryResetInstance();
            AkSoundEngine.Reset();
            lua = new LuaState();
            lua.Start();
            lua.DoString("calls = {} function record(...) local t = {} for i = 1, select('#', ...) do t[i] = tostring((select(i, ...))) end calls[#calls + 1] = table.concat(t, ',') end");
        }

        public void Dispose()
        {
            lua.Dispose();
        }

        LuaFunction LuaRecorder(string tag)
        {
            lua.DoString("function " + tag + "(...) record('" + tag + "', ...) end");
            return lua.GetFunction(tag);
        }

        string[] LuaCalls()
        {
            var calls = lua.GetTable("calls");
            var result = new string[calls.Length];
            for (int i = 0; i < result.Length; i++) result[i] = calls[i + 1].ToString();
            return result;
        }

        static RectTransform UiObject(string name, Transform parent, float width, float height)
        {
            var go = new GameObject(name, typeof(RectTransform));
            var rt = (RectTransform)go.transform;
            if (parent != null) rt.SetParent(parent, false);
            rt.sizeDelta = new Vector2(width, height);
            return rt;
        }

        [Fact]
        public void CountDownWritesTheRemainingTimeAndCallsLuaOnceAtTheEnd()
        {
            var text = UiObject("time", null, 100, 20).gameObject.AddComponent<Text>();
            var countDown = text.gameObject.AddComponent<CountDown>();
            double end = GameTime.Instance.GetServerTime() + 2;

            countDown.init(end, "HH:mm:ss", LuaRecorder("finished"));
            Assert.Matches("^00:00:0[12]$", text.text);

            for (int i = 0; i < 40 && LuaCalls().Length == 0; i++)
            {
                Thread.Sleep(150);
                EngineHost.Frame(1f);
            }
            EngineHost.RunFrames(3, 1f);

            Assert.Equal(new[] { "finished" }, LuaCalls());
            Assert.Equal("00:00:01", text.text);
        }

        [Fact]
        public void TimerProgressWidensItsBarEverySecondAndCallsBackAtZero()
        {
            var text = UiObject("timer", null, 100, 20).gameObject.AddComponent<Text>();
            var bar = UiObject("fill", text.transform, 0, 20);
            var timer = text.gameObject.AddComponent<UITimerProgress>();

            timer.init(4, 4, "mm:ss", bar.gameObject, LuaRecorder("done"));
            Assert.Equal("00:04", text.text);
            Assert.Equal(0f, bar.sizeDelta.x, 3);

            EngineHost.RunFrames(5, 0.25f);
            Assert.Equal("00:02", text.text);
            Assert.Equal(275f * 1.25f / 4, bar.sizeDelta.x, 2);

            EngineHost.RunFrames(20, 0.25f);
            Assert.Equal(new[] { "done" }, LuaCalls());
        }

        [Fact]
        public void TweensMoveScaleAndFadeToTheirEndAndFireOnFinishedOnce()
        {
            var go = UiObject("tweened", null, 10, 10).gameObject;
            int finished = 0;
            var move = uTweenLocalPosition.Begin(go, Vector3.zero, new Vector3(0, 30, 0), 0.5f, 0.2f);
            move.method = EaseType.easeInCubic;
            move.onFinished = new UnityEvent();
            move.onFinished.AddListener(() => finished++);
            uTweenScale.Begin(go, Vector3.one * 0.2f, Vector3.one * 1.6f, 0.4f, 0).method = EaseType.easeOutBack;
            uTweenCanvasAlpha.Begin(go, 1f, 0f, 0.3f, 0);

            EngineHost.RunFrames(4, 0.1f);
            Assert.True(go.transform.localPosition.y > 0f && go.transform.localPosition.y < 30f);
            Assert.Equal(0, finished);

            EngineHost.RunFrames(10, 0.1f);
            Assert.Equal(new Vector3(0, 30, 0), go.transform.localPosition);
            Assert.Equal(Vector3.one * 1.6f, go.transform.localScale);
            Assert.Equal(0f, go.GetComponent<CanvasGroup>().alpha);
            Assert.Equal(1, finished);
            Assert.False(move.enabled);
        }

        [Fact]
        public void ATweenWithoutEaseFollowsItsCurveOnce()
        {
            var go = new GameObject("curve");
            var tween = uTweenScale.Begin(go, Vector3.zero, Vector3.one * 10f, 0.2f, 0);
            tween.method = EaseType.none;
            tween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0.5f, 0.5f), new Keyframe(1f, 0.5f, 0.5f, 0.5f));

            EngineHost.RunFrames(5, 0.1f);

            Assert.Equal(5f, go.transform.localScale.x, 3);
        }

        [Fact]
        public void PopBackFadesTheMaskOutAndThenHidesTheForm()
        {
            var form = UiObject("form", null, 100, 100).gameObject;
            UiObject("mask", form.transform, 100, 100).gameObject.AddComponent<Image>();
            UiObject("body", form.transform, 80, 80);
            var anim = new GameObject("root").AddComponent<UIFormAnimation>();

            anim.PlayUIPopIn(form);
            EngineHost.RunFrames(30, 0.1f);
            var mask = form.transform.Find("mask").GetComponent<CanvasGroup>();
            Assert.Equal(0.5f, mask.alpha, 3);

            anim.PlayUIPopBack(form);
            EngineHost.RunFrames(12, 0.1f);
            Assert.True(form.activeSelf);
            Assert.True(mask.alpha > 0f && mask.alpha < 0.5f);

            EngineHost.RunFrames(10, 0.1f);
            Assert.Equal(0f, mask.alpha, 3);
            Assert.False(form.activeSelf);
        }

        [Fact]
        public void FillUpReachesFullAfterItsTotalTime()
        {
            var fill = new GameObject("fill").AddComponent<UIFillUp>();
            fill.imgFill = fill.gameObject.AddComponent<Image>();

            fill.UpdateTime(6f, 0.4f);
            EngineHost.RunFrames(35, 0.1f);
            Assert.Equal(0.7f, fill.imgFill.fillAmount, 3);

            EngineHost.RunFrames(35, 0.1f);
            Assert.Equal(1f, fill.imgFill.fillAmount, 3);
        }

        [Fact]
        public void PaginateTurnsThePageOnADragPastAThirdOfItsWidth()
        {
            var root = UiObject("paginate", null, 900, 600);
            var recognizer = root.gameObject.AddComponent<DragRecognizer>();
            var paginate = root.gameObject.AddComponent<UIPaginate>();
            paginate.dragRecognizer = recognizer;
            var pages = new[] { UIPageEnum.Prev, UIPageEnum.Current, UIPageEnum.Next };
            foreach (var slot in pages)
            {
                var page = UiObject("page" + slot, root, 900, 600);
                page.gameObject.AddComponent<ScrollRect>();
                paginate.AddPage(slot, slot.ToString(), page.gameObject);
            }
            lua.DoString("function slot(key, pageType) record('slot', key) end");
            paginate.InitLua(5, 1, lua.GetFunction("slot"), LuaRecorder("page"));
            EngineHost.RunFrames(10, 0.05f);
            Assert.Equal(new[] { "page,1", "slot,Prev", "slot,Current", "slot,Next" }, LuaCalls());

            DragMouse(new Vector2(800, 300), new Vector2(-200f, 0), 8);
            EngineHost.RunFrames(10, 0.05f);
            Assert.Equal(1, paginate.currentPage);

            DragMouse(new Vector2(800, 300), new Vector2(-450f, 0), 8);
            EngineHost.RunFrames(10, 0.05f);
            Assert.Equal(2, paginate.currentPage);
            Assert.Equal(new[] { "page,2", "slot,Current", "slot,Next", "slot,Prev" }, LuaCalls()[4..]);
            Assert.Equal(0f, paginate.pageDic[UIPageEnum.Current].page.anchoredPosition.x, 0);
            Assert.True(paginate.pageDic[UIPageEnum.Next].page.gameObject.activeSelf);
        }

        static void DragMouse(Vector2 from, Vector2 by, int steps)
        {
            Input.SetMouse(from, 0, true);
            EngineHost.Frame(0.02f);
            for (int i = 1; i <= steps; i++)
            {
                Input.SetMouse(from + by * i / steps, 0, true);
                EngineHost.Frame(0.02f);
            }
            Input.SetMouse(from + by, 0, false);
            EngineHost.Frame(0.02f);
        }

        [Fact]
        public void InfiniteScrollMovesItsFewItemsIntoTheSlotsScrolledTo()
        {
            var view = UiObject("view", null, 100, 300);
            var scroll = view.gameObject.AddComponent<ScrollRect>();
            scroll.horizontal = false;
            var content = UiObject("content", view, 100, 0);
            content.gameObject.SetActive(false);
            scroll.content = content;
            var layout = content.gameObject.AddComponent<InfiniteScrollSystemLayout>();
            content.gameObject.AddComponent<VerticalLayoutGroup>().spacing = 0;
            content.gameObject.AddComponent<ItemControllerLimitedSystemLayout>();
            layout.m_parentContent = content;
            layout.m_ItemEmpty = UiObject("empty", view, 100, 100).gameObject;
            layout.m_ItemBase = UiObject("item", view, 100, 100).gameObject;
            content.gameObject.SetActive(true);

            layout.Init(5, layout.m_ItemBase, LuaRecorder("item"), 20);
            Assert.Equal(2000f, content.sizeDelta.y);
            EngineHost.RunFrames(2, 0.05f);
            int before = LuaCalls().Length;

            for (int y = 50; y <= 600; y += 50)
            {
                content.anchoredPosition = new Vector2(0, y);
                EngineHost.Frame(0.05f);
            }

            var updates = LuaCalls()[before..];
            Assert.Contains(updates, c => c.StartsWith("item,5,"));
            Assert.Contains(updates, c => c.StartsWith("item,8,"));
            Assert.Equal(5, layout.m_itemList.Count);
            Assert.Equal("4", layout.m_itemList[0].parent.name);
            Assert.Equal("8", layout.m_itemList[4].parent.name);
        }

        [Fact]
        public void SoundSettingsPersistThroughPlayerPrefsAndSetTheVolumeRtpc()
        {
            var audio = AudioManager.Instance;
            PlayerPrefs.DeleteAll();
            audio.LoadSetting();
            Assert.Equal(50f, AkSoundEngine.RTPCValues["musicVoiceVolume"]);

            audio.SetMusicVolume(80);
            audio.SetFxActive(false);
            audio.SaveSetting();
            audio.SetMusicVolume(10);
            audio.SetFxActive(true);
            audio.LoadSetting();

            Assert.Equal(80f, AkSoundEngine.RTPCValues["musicVoiceVolume"]);
            Assert.Equal(0f, AkSoundEngine.RTPCValues["fxVoiceVolume"]);
            Assert.Equal(80f, PlayerPrefs.GetFloat("MUSIC_VOLUME"));
        }

        [Fact]
        public void AButtonBoundThroughTheLuaFacadeCallsLuaAndPlaysItsSound()
        {
            var go = UiObject("Btn_OK", null, 100, 40).gameObject;
            var button = go.AddComponent<Button>();
            go.AddComponent<ButtonSound>().sound = "Play_UI_Click";
            button.onClick.AddListener(() => lua.DoString("record('old')"));
            EngineHost.RunFrames(1);

            lua["button"] = go;
            lua.DoString("function clicked(o) record('clicked', o == button) end");
            uGUI_LuaManager.GetInstance().luaToCSharpUIButtonClick(go, lua.GetFunction("clicked"));
            button.onClick.Invoke();

            Assert.Equal(new[] { "clicked,true" }, LuaCalls());
            Assert.Single(AkSoundEngine.Posted, p => p.Name == "Play_UI_Click");
        }

        [Fact]
        public void DelayedAndRepeatingLuaCallsSetFromLuaFireOnTime()
        {
            lua.BeginModule(null);
            uGUI_LuaManagerWrap.Register(lua);
            lua.EndModule();
            lua.DoString(@"
                local ui = uGUI_LuaManager.GetInstance()
                ui:DelegateLuaFunctionToUnityInvoke(function() record('later', now) end, 0.5)
                ui:AddRepeatFunction('tick', 0.25, function() record('tick', now) end, 3)");

            for (int frame = 1; frame <= 12; frame++)
            {
                lua.DoString("now = " + frame);
                EngineHost.Frame(0.125f);
            }

            Assert.Equal(new[] { "tick,2", "tick,4", "later,5", "tick,6" }, LuaCalls());
        }

        [Fact]
        public void FindingAnotherObjectStopsTheEarlierSearch()
        {
            var init = uGUI_Init.GetInstance();
            string found = null;
            init.StarToFindGameObject(new ArrayList { "first", new Action<GameObject>(g => found = "first") });
            init.StarToFindGameObject(new ArrayList { "second", new Action<GameObject>(g => found = "second") });
            new GameObject("first");
            EngineHost.RunFrames(5, 0.1f);
            Assert.Null(found);

            new GameObject("second");
            EngineHost.RunFrames(3, 0.1f);
            Assert.Equal("second", found);
        }
    }
}
