/*
 * Runs the game's UI components on a simulated engine host and checks what they show, what they
 * post to the sound engine and what they send to Lua. Each test builds its objects with UiObject,
 * advances time with EngineHost.Frame, RunFrames or RunUntil, then asserts on texts, transforms,
 * active flags and recorded calls. Each test gets its own LuaState, whose global `record` function
 * appends "tag,arg,..." strings to a `calls` table. LuaRecorder makes named Lua callbacks that
 * feed `record`, and LuaCalls reads the table back in call order. Tests that need the game's own
 * Lua go through GameHost.Lua, which is imported statically.
 */
using System;
using System.Collections;
using System.Linq;
using System.Threading;
using LuaInterface;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Syvelio.Tests.GameHost;

namespace Syvelio.Tests
{
    /// <summary>
    /// xUnit runs tests in the same collection one after another, so these tests never overlap with
    /// other tests that share the engine's static state.
    /// </summary>
    [Collection("Engine")]
    public class UiTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with a fresh Lua state
        /// that has an empty `calls` table.
        /// </summary>
        readonly LuaState lua;

        public UiTests()
        {
            // The host starts first, and the two resets that follow run on top of it, so no
            // singleton or sound record from an earlier test carries over.
            GameHost.Start();
            // Tests such as UiRoot and FindingAnotherObjectStopsTheEarlierSearch call
            // uGUI_Init.GetInstance, so the singleton is reset before each test.
            Syvelio.Common.TSingletonMono<uGUI_Init>.TryResetInstance();
            // Several tests assert the exact list in AkSoundEngine.Posted, or read RTPCValues, so
            // these records must start empty.
            AkSoundEngine.Reset();
            lua = new LuaState();
            lua.Start();
            // `record` turns each argument into text with tostring and joins them with commas.
            // select('#', ...) also counts nil arguments, so a nil shows up as "nil" instead of
            // being dropped. The extra parentheses around select keep only its first value. For
            // example, record('slot', 'Prev') appends "slot,Prev".
            lua.DoString("calls = {} function record(...) local t = {} for i = 1, select('#', ...) do t[i] = tostring((select(i, ...))) end calls[#calls + 1] = table.concat(t, ',') end");
        }

        public void Dispose()
        {
            // Frees the Lua state once the test ends, after every callback it handed out has been
            // used.
            lua.Dispose();
        }

        /// <summary>
        /// Defines a global Lua function whose name is `tag` and which records the tag followed by
        /// its arguments. The tag is pasted into Lua source, so it must be a plain Lua identifier.
        /// For example, LuaRecorder("done") called with no arguments records "done", and called
        /// with 1 and 2 records "done,1,2".
        /// </summary>
        LuaFunction LuaRecorder(string tag)
        {
            lua.DoString("function " + tag + "(...) record('" + tag + "', ...) end");
            return lua.GetFunction(tag);
        }

        string[] LuaCalls()
        {
            // Lua arrays start at 1, so element i of the result comes from calls[i + 1]. The
            // returned array is a snapshot, so calls made later do not appear in it.
            var calls = lua.GetTable("calls");
            var result = new string[calls.Length];
            for (int i = 0; i < result.Length; i++) result[i] = calls[i + 1].ToString();
            return result;
        }

        /// <summary>
        /// Creates a GameObject that has a RectTransform from the start. A null parent leaves it at
        /// the scene root. With a parent, SetParent(parent, false) keeps its local position and
        /// scale rather than its world position, and the size is set after parenting.
        /// </summary>
        static RectTransform UiObject(string name, Transform parent, float width, float height)
        {
            var go = new GameObject(name, typeof(RectTransform));
            var rt = (RectTransform)go.transform;
            if (parent != null) rt.SetParent(parent, false);
            rt.sizeDelta = new Vector2(width, height);
            return rt;
        }

        /// <summary>
        /// CountDown is driven by the server time, so the test waits in real time. The end time is
        /// two seconds ahead.
        /// </summary>
        [Fact]
        public void CountDownWritesTheRemainingTimeAndCallsLuaOnceAtTheEnd()
        {
            var text = UiObject("time", null, 100, 20).gameObject.AddComponent<Text>();
            var countDown = text.gameObject.AddComponent<CountDown>();
            // GetServerTime returns whole seconds, so the deadline lies 2 s after the current
            // whole second.
            double end = GameTime.Instance.GetServerTime() + 2;

            countDown.init(end, "HH:mm:ss", LuaRecorder("finished"));
            // Part of a second may already have passed since the last whole second, so the first
            // text reads either one or two seconds left.
            Assert.Matches("^00:00:0[12]$", text.text);

            // Waits at most 40 × 150 ms = 6 s of real time, with one frame after each sleep, and
            // stops as soon as the first Lua call arrives.
            for (int i = 0; i < 40 && LuaCalls().Length == 0; i++)
            {
                Thread.Sleep(150);
                EngineHost.Frame(1f);
            }
            // Three more frames after the end check that the callback is not made a second time.
            EngineHost.RunFrames(3, 1f);

            Assert.Equal(new[] { "finished" }, LuaCalls());
            // After the callback the text keeps showing 00:00:01 and does not drop to zero.
            Assert.Equal("00:00:01", text.text);
        }

        [Fact]
        public void TimerProgressWidensItsBarEverySecondAndCallsBackAtZero()
        {
            var text = UiObject("timer", null, 100, 20).gameObject.AddComponent<Text>();
            var bar = UiObject("fill", text.transform, 0, 20);
            var timer = text.gameObject.AddComponent<UITimerProgress>();

            // Starts the timer with 4 as both its total and its starting time. The bar is a
            // zero-width child of the text, and the text reads 00:04 right away while the bar is
            // still empty.
            timer.init(4, 4, "mm:ss", bar.gameObject, LuaRecorder("done"));
            Assert.Equal("00:04", text.text);
            Assert.Equal(0f, bar.sizeDelta.x, 3);

            // 5 frames of 0.25 s make 1.25 s. The text then reads 00:02, and the bar is expected
            // to be 275 × 1.25 / 4 ≈ 85.94 wide.
            EngineHost.RunFrames(5, 0.25f);
            Assert.Equal("00:02", text.text);
            Assert.Equal(275f * 1.25f / 4, bar.sizeDelta.x, 2);

            // 20 more frames make 6.25 s in total, which is past the 4 s, and "done" is recorded
            // exactly once.
            EngineHost.RunFrames(20, 0.25f);
            Assert.Equal(new[] { "done" }, LuaCalls());
        }

        [Fact]
        public void TweensMoveScaleAndFadeToTheirEndAndFireOnFinishedOnce()
        {
            var go = UiObject("tweened", null, 10, 10).gameObject;
            int finished = 0;
            // The same object gets three tweens at once: a move with easeInCubic, a scale with
            // easeOutBack and a canvas fade. The move is the only one given an onFinished event
            // and a non-zero last argument (0.2).
            var move = uTweenLocalPosition.Begin(go, Vector3.zero, new Vector3(0, 30, 0), 0.5f, 0.2f);
            move.method = EaseType.easeInCubic;
            move.onFinished = new UnityEvent();
            move.onFinished.AddListener(() => finished++);
            uTweenScale.Begin(go, Vector3.one * 0.2f, Vector3.one * 1.6f, 0.4f, 0).method = EaseType.easeOutBack;
            uTweenCanvasAlpha.Begin(go, 1f, 0f, 0.3f, 0);

            // After 0.4 s the move is somewhere between its two ends and has not finished.
            EngineHost.RunFrames(4, 0.1f);
            Assert.True(go.transform.localPosition.y > 0f && go.transform.localPosition.y < 30f);
            Assert.Equal(0, finished);

            // After 1.4 s in total every tween has reached its end value exactly. easeOutBack's
            // overshoot does not stay at the end, the fade has created a CanvasGroup, onFinished
            // fired once, and the finished move disabled itself.
            EngineHost.RunFrames(10, 0.1f);
            Assert.Equal(new Vector3(0, 30, 0), go.transform.localPosition);
            Assert.Equal(Vector3.one * 1.6f, go.transform.localScale);
            Assert.Equal(0f, go.GetComponent<CanvasGroup>().alpha);
            Assert.Equal(1, finished);
            Assert.False(move.enabled);
        }

        [Fact]
        public void ABezierTweenMovesItsObjectAlongTheCurveToItsEnd()
        {
            // The Bezier component starts moving on its own once its path and duration are set;
            // nothing else is called.
            var bezier = new GameObject("bezier").AddComponent<Bezier>();
            bezier.path = new[] { Vector3.zero, new Vector3(0, 10, 0), new Vector3(10, 10, 0), new Vector3(10, 0, 0) };
            bezier.duration = 1f;

            EngineHost.RunFrames(5, 0.1f);
            // At half the duration, t = 0.5, the cubic Bezier weights are 0.125, 0.375, 0.375 and
            // 0.125. They give x = 0.375 × 10 + 0.125 × 10 = 5 and y = 0.375 × 10 + 0.375 × 10 =
            // 7.5.
            Assert.Equal(new Vector3(5, 7.5f, 0), bezier.transform.localPosition);
            EngineHost.RunFrames(6, 0.1f);
            // 1.1 s in total is past the 1 s duration, so the object stays on the last control
            // point.
            Assert.Equal(new Vector3(10, 0, 0), bezier.transform.localPosition);
        }

        [Fact]
        public void ATweenWithoutEaseFollowsItsCurveOnce()
        {
            var go = new GameObject("curve");
            var tween = uTweenScale.Begin(go, Vector3.zero, Vector3.one * 10f, 0.2f, 0);
            tween.method = EaseType.none;
            // With tangents of 0.5 at both ends, the curve is the straight line from (0, 0) to (1,
            // 0.5). At its end the curve gives 0.5, not 1.
            tween.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0.5f, 0.5f), new Keyframe(1f, 0.5f, 0.5f, 0.5f));

            EngineHost.RunFrames(5, 0.1f);

            // After 0.5 s the 0.2 s tween is over, and the scale is 0 + 0.5 × 10 = 5, not the `to`
            // value of 10. The curve is followed once and does not loop.
            Assert.Equal(5f, go.transform.localScale.x, 3);
        }

        [Fact]
        public void PopBackFadesTheMaskOutAndThenHidesTheForm()
        {
            var form = UiObject("form", null, 100, 100).gameObject;
            // The form needs children named mask and body. The mask has an Image; the assertions
            // below read a CanvasGroup on it.
            UiObject("mask", form.transform, 100, 100).gameObject.AddComponent<Image>();
            UiObject("body", form.transform, 80, 80);
            var anim = new GameObject("root").AddComponent<UIFormAnimation>();

            anim.PlayUIPopIn(form);
            // After three seconds of pop-in, the mask's CanvasGroup rests at half alpha.
            EngineHost.RunFrames(30, 0.1f);
            var mask = form.transform.Find("mask").GetComponent<CanvasGroup>();
            Assert.Equal(0.5f, mask.alpha, 3);

            anim.PlayUIPopBack(form);
            // 1.2 s into the pop-back, the mask is partly faded and the form is still active, so
            // hiding waits for the fade to end.
            EngineHost.RunFrames(12, 0.1f);
            Assert.True(form.activeSelf);
            Assert.True(mask.alpha > 0f && mask.alpha < 0.5f);

            // After 2.2 s in total the mask is fully transparent and only then is the form
            // inactive.
            EngineHost.RunFrames(10, 0.1f);
            Assert.Equal(0f, mask.alpha, 3);
            Assert.False(form.activeSelf);
        }

        [Fact]
        public void FillUpReachesFullAfterItsTotalTime()
        {
            var fill = new GameObject("fill").AddComponent<UIFillUp>();
            fill.imgFill = fill.gameObject.AddComponent<Image>();

            // 35 frames of 0.1 s (3.5 s) into a 6 s fill that starts from 0.4, the fill amount is
            // expected to be 0.7.
            fill.UpdateTime(6f, 0.4f);
            EngineHost.RunFrames(35, 0.1f);
            Assert.Equal(0.7f, fill.imgFill.fillAmount, 3);

            // After 7 s in total, which is past the 6 s, the fill is full and stays at 1.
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
            // One page object for each slot, each with its own ScrollRect. Every page is 900 wide,
            // the same width as the root.
            var pages = new[] { UIPageEnum.Prev, UIPageEnum.Current, UIPageEnum.Next };
            foreach (var slot in pages)
            {
                var page = UiObject("page" + slot, root, 900, 600);
                page.gameObject.AddComponent<ScrollRect>();
                paginate.AddPage(slot, slot.ToString(), page.gameObject);
            }
            // This callback records only the page key, not the page type, so the calls read
            // "slot,Prev" and so on.
            lua.DoString("function slot(key, pageType) record('slot', key) end");
            paginate.InitLua(5, 1, lua.GetFunction("slot"), LuaRecorder("page"));
            EngineHost.RunFrames(10, 0.05f);
            // InitLua first reports page 1, then asks Lua to fill each slot in Prev, Current, Next
            // order.
            Assert.Equal(new[] { "page,1", "slot,Prev", "slot,Current", "slot,Next" }, LuaCalls());

            // A 200 px drag is less than a third of the 900 px width (300), so the page stays at
            // 1.
            DragMouse(new Vector2(800, 300), new Vector2(-200f, 0), 8);
            EngineHost.RunFrames(10, 0.05f);
            Assert.Equal(1, paginate.currentPage);

            // A 450 px drag is past 300, so the view turns to page 2. The slots are then refilled
            // in the order Current, Next, Prev after the page report, and the new current page is
            // set back to x = 0.
            DragMouse(new Vector2(800, 300), new Vector2(-450f, 0), 8);
            EngineHost.RunFrames(10, 0.05f);
            Assert.Equal(2, paginate.currentPage);
            // The first four entries are the calls from InitLua, so the slice starts at index 4.
            Assert.Equal(new[] { "page,2", "slot,Current", "slot,Next", "slot,Prev" }, LuaCalls()[4..]);
            Assert.Equal(0f, paginate.pageDic[UIPageEnum.Current].page.anchoredPosition.x, 0);
            Assert.True(paginate.pageDic[UIPageEnum.Next].page.gameObject.activeSelf);
        }

        /// <summary>
        /// Presses the left button at `from`, moves in `steps` equal increments and releases at
        /// `from + by`, with one 0.02 s frame each. That makes steps + 2 frames. For example, by =
        /// (-450, 0) with 8 steps moves 56.25 px per frame.
        /// </summary>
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
            // The content is inactive while its components are added and wired, because Unity does
            // not run Awake or OnEnable on inactive objects. The layout therefore sees its fields
            // set once the content is activated.
            content.gameObject.SetActive(false);
            scroll.content = content;
            var layout = content.gameObject.AddComponent<InfiniteScrollSystemLayout>();
            content.gameObject.AddComponent<VerticalLayoutGroup>().spacing = 0;
            content.gameObject.AddComponent<ItemControllerLimitedSystemLayout>();
            layout.m_parentContent = content;
            layout.m_ItemEmpty = UiObject("empty", view, 100, 100).gameObject;
            layout.m_ItemBase = UiObject("item", view, 100, 100).gameObject;
            content.gameObject.SetActive(true);

            // The arguments after the first are the item template, the Lua callback and 20.
            layout.Init(5, layout.m_ItemBase, LuaRecorder("item"), 20);
            // 20 rows, each 100 high with zero spacing, make a content 2000 tall.
            Assert.Equal(2000f, content.sizeDelta.y);
            EngineHost.RunFrames(2, 0.05f);
            // Calls made during Init and the first frames are left out, so only the updates caused
            // by scrolling are checked.
            int before = LuaCalls().Length;

            // Scrolls the content up in 50 px steps to 600, with one frame per step.
            for (int y = 50; y <= 600; y += 50)
            {
                content.anchoredPosition = new Vector2(0, y);
                EngineHost.Frame(0.05f);
            }

            var updates = LuaCalls()[before..];
            Assert.Contains(updates, c => c.StartsWith("item,5,"));
            Assert.Contains(updates, c => c.StartsWith("item,8,"));
            // Still only five item objects, now sitting under the slots named 4 through 8.
            Assert.Equal(5, layout.m_itemList.Count);
            Assert.Equal("4", layout.m_itemList[0].parent.name);
            Assert.Equal("8", layout.m_itemList[4].parent.name);
        }

        [Fact]
        public void SoundSettingsSetFromLuaSurviveARestart()
        {
            // This test and the next use the game's Lua through LuaManager and GameHost.Lua, not
            // the test's own state.
            LuaManager.getInstance().InitLua();
            // 80 is saved and 10 is set afterwards without saving. The setter pushes the volume to
            // the sound engine immediately, so the RTPC shows 10.
            Lua("local a = AudioManager.Instance; a:SetMusicVolume(80); a:SetFxActive(false); a:SaveSetting(); a:SetMusicVolume(10)");
            Assert.Equal(10f, AkSoundEngine.RTPCValues["musicVoiceVolume"]);

            // The next start's AudioManager (BasicManagerInit loads its settings).
            var restarted = (AudioManager)Activator.CreateInstance(typeof(AudioManager), true);
            restarted.LoadSetting();

            // The loaded settings are the saved ones, 80 and FX off, not the 10 set later. Loading
            // also pushes an FX volume of 0 to the sound engine.
            Assert.Equal(80f, restarted.MusicVolume);
            Assert.False(restarted.FxActive);
            Assert.Equal(0f, AkSoundEngine.RTPCValues["fxVoiceVolume"]);
        }

        [Fact]
        public void VoiceAndRecordCallsFromLuaReachTheSoundEngineAndAVoiceCallsLuaBackWhenItEnds()
        {
            LuaManager.getInstance().InitLua();
            // `ended` is a global in the game's Lua; the voice callback sets it.
            Lua(@"local a = AudioManager.Instance
                a:VoiceStart(); a:RecordStart(); a:RecordStop(); a:VoiceStop(); a:AudioPause()
                a:PlayVoice('Play_Guide_1', function() ended = true end); a:StopVoice()");
            EngineHost.Frame(0.1f);

            // Each call posts one event, in call order. AudioPause posts Stop_Sound and StopVoice
            // posts Stop_Voice_Dialogue.
            Assert.Equal(new[] { "Voice_Start", "Record_Start", "Record_Stop", "Voice_Stop", "Stop_Sound", "Play_Guide_1", "Stop_Voice_Dialogue" }, AkSoundEngine.Posted.Select(p => p.Name));
            // The callback passed to PlayVoice has run after one frame, even though the voice was
            // stopped right after it started.
            Assert.Equal(true, Lua("return ended")[0]);
        }

        [Fact]
        public void AButtonBoundThroughTheLuaFacadeCallsLuaAndPlaysItsSound()
        {
            var go = UiObject("Btn_OK", null, 100, 40).gameObject;
            var button = go.AddComponent<Button>();
            button.targetGraphic = go.AddComponent<Image>();
            go.AddComponent<ButtonSound>().sound = "Play_UI_Click";
            // A listener added before binding records "old". Its absence from the final call list
            // shows that binding through the facade replaces the existing click listeners.
            button.onClick.AddListener(() => lua.DoString("record('old')"));
            // Lets the added components run their first frame before anything is bound or clicked.
            EngineHost.RunFrames(1);

            lua["button"] = go;
            // The callback records whether the object it receives is the button's own GameObject.
            lua.DoString("function clicked(o) record('clicked', o == button) end");
            uGUI_LuaManager.GetInstance().luaToCSharpUIButtonClick(go, lua.GetFunction("clicked"));
            button.onClick.Invoke();

            var scroll = UiObject("list", null, 100, 100).gameObject.AddComponent<ScrollRect>();
            uGUI_LuaManager.GetInstance().luaToCSharpeScrollRectEvent(scroll.gameObject, LuaRecorder("scrolled"));
            scroll.onValueChanged.Invoke(Vector2.one);
            var input = UiObject("name", null, 100, 20).gameObject.AddComponent<InputField>();
            uGUI_LuaManager.GetInstance().luaToCSharpInputFieldValueChangeDelegate(input.gameObject, LuaRecorder("typed"));
            // Setting the text raises the value-changed event, which sends "typed,Ann".
            input.text = "Ann";
            uGUI_LuaManager.GetInstance().AddButtonEffect(go);
            // A pointer down on the button, after AddButtonEffect, is expected to leave the scale
            // at 1.3 three frames later.
            ExecuteEvents.Execute<IPointerDownHandler>(go, new PointerEventData(null), (h, d) => h.OnPointerDown((PointerEventData)d));
            EngineHost.RunFrames(3, 0.02f);

            // For scroll calls only the tag is kept, so the text form of the Vector2 argument does
            // not matter.
            Assert.Equal(new[] { "clicked,true", "scrolled", "typed,Ann" }, LuaCalls().Select(c => c.Split(',')[0] == "scrolled" ? "scrolled" : c));
            // ButtonSound posts its click sound once for the one click.
            Assert.Single(AkSoundEngine.Posted, p => p.Name == "Play_UI_Click");
            Assert.Equal(1.3f, go.transform.localScale.x, 3);
        }

        [Fact]
        public void DelayedAndRepeatingLuaCallsSetFromLuaFireOnTime()
        {
            // Registers the uGUI_LuaManager wrapper globally in the test's own Lua state, so the
            // chunk below can reach uGUI_LuaManager.GetInstance.
            lua.BeginModule(null);
            uGUI_LuaManagerWrap.Register(lua);
            lua.EndModule();
            lua.DoString(@"
                local ui = uGUI_LuaManager.GetInstance()
                ui:DelegateLuaFunctionToUnityInvoke(function() record('later', now) end, 0.5)
                ui:AddRepeatFunction('tick', 0.25, function() record('tick', now) end, 3)
                ui:DelegateLuaFunctionToUnityInvokeName(function() record('cancelled') end, 1, 'named')
                ui:DelegateLuaFunctionToUnityInvoke(function() record('cancel', now) ui:RemoveDelegateLuaFunctionToUnityInovke(nil, 'named') end, 0.75)
                ui:AddRepeatFunction('spawn', 1, function() ui:AddRepeatFunction('spawned', 0.5, function() record('spawned', now) end, 1) end, 1)");

            // Before each 0.125 s frame, the global `now` is set to the frame number, so each
            // record shows the frame it fired in.
            for (int frame = 1; frame <= 12; frame++)
            {
                lua.DoString("now = " + frame);
                EngineHost.Frame(0.125f);
            }

            // Three ticks land on frames 2, 4 and 6, and then the repeat stops. "later" fires on
            // frame 5. "cancel" on frame 7 removes 'named' before its 1 s delay ends, so
            // "cancelled" never appears. The 1 s "spawn" adds a 0.5 s "spawned" repeat that fires
            // once on frame 12.
            Assert.Equal(new[] { "tick,2", "tick,4", "later,5", "tick,6", "cancel,7", "spawned,12" }, LuaCalls());

            lua.DoString(@"
                local ui = uGUI_LuaManager.GetInstance()
                ui:AddLuaFunctionRepeateInvoke(function() ui:AddLuaFunctionRepeateInvoke(function() record('repeat') end) end)");
            // 66 frames of 1/3 s run 22 s. A repeating invoke that adds another repeating invoke
            // from inside its own call still ends up calling the inner function.
            EngineHost.RunFrames(66, 1f / 3f);
            Assert.Equal("repeat", LuaCalls().Last());
        }

        [Fact]
        public void FindingAnotherObjectStopsTheEarlierSearch()
        {
            var init = uGUI_Init.GetInstance();
            string found = null;
            // A search takes a list of an object name and an Action<GameObject> to call with it.
            init.StarToFindGameObject(new ArrayList { "first", new Action<GameObject>(g => found = "first") });
            init.StarToFindGameObject(new ArrayList { "second", new Action<GameObject>(g => found = "second") });
            new GameObject("first");
            // The second search replaced the first, so creating "first" calls nothing.
            EngineHost.RunFrames(5, 0.1f);
            Assert.Null(found);

            new GameObject("second");
            EngineHost.RunFrames(3, 0.1f);
            Assert.Equal("second", found);
        }

        // The host's part for jobs that load views by path: the boot scene's bundle loader (Root held at rest,
        // as its start states would go to the servers).
        static void LoadBundles()
        {
            Syvelio.Common.TSingletonMono<Syvelio.GameState.Root>.Instance.enabled = false;
            // Tests that load prefabs or atlas sprites by path call this first, either directly or
            // through UiRoot.
            new GameObject("AssetBundleLoader").AddComponent<Syvelio.Res.AssetBundleLoader>();
        }

        /// <summary>
        /// Builds the UI root after the bundle loader exists. Its nodes, such as MainUIRootChild,
        /// the top layer and the UI camera, are used as parents by the tests below.
        /// </summary>
        static uGUI_Init UiRoot()
        {
            LoadBundles();
            var init = uGUI_Init.GetInstance();
            init.InitUGUI();
            return init;
        }

        /// <summary>
        /// Builds a PointerEventData with no EventSystem and an optional delta, and runs handler T
        /// straight on `go`. ExecuteEvents.Execute calls only handlers on that object, with no
        /// raycast and no bubbling to parents.
        /// </summary>
        static void Send<T>(GameObject go, Action<T, PointerEventData> handle, Vector2 delta = default(Vector2)) where T : IEventSystemHandler
        {
            ExecuteEvents.Execute<T>(go, new PointerEventData(null) { delta = delta }, (h, d) => handle(h, (PointerEventData)d));
        }

        /// <summary>
        /// Returns null when there is no sprite, so an assertion fails with a readable message
        /// rather than an exception.
        /// </summary>
        static string SpriteName(Image image)
        {
            return image.sprite == null ? null : image.sprite.name;
        }

        [Fact]
        public void UiRootHoldsItsNodesAndForwardsControlEventsToLua()
        {
            var init = UiRoot();
            Assert.Equal("TopLayer", init.GetUINode(uGUI_Init.UINodeEnum.MainUIRootTopLayer).name);
            Assert.Same(init.uGUI_Camera, init.UIAkGameObject);
            // After InitUGUI the loading screen's root is inactive.
            Assert.False(init.MainUIRootChild.transform.parent.Find("Loading/root").gameObject.activeSelf);
            GameHost.Lua("Syvelio.Common.CSharpInterface.EnableScreenAlert(false)");
            Assert.False(init.uGUI_Camera.GetComponent<ScreenAlert>().enabled);

            var ui = uGUI_LuaManager.GetInstance();
            var parent = init.MainUIRootChild.transform;
            var toggle = UiObject("toggle", parent, 10, 10).gameObject.AddComponent<Toggle>();
            // The toggle starts off, so setting it on below raises a change event.
            toggle.isOn = false;
            var slider = UiObject("slider", parent, 10, 10).gameObject.AddComponent<Slider>();
            var press = UiObject("press", parent, 10, 10).gameObject.AddComponent<OnPressEventTrigger>();
            ui.luaToUnityUIEventDelegate(toggle.gameObject, "Toggle", LuaRecorder("toggle"));
            ui.luaToUnityUIEventDelegate(slider.gameObject, "Slider", LuaRecorder("slider"));
            // Binds both the press-down and press-up events of the same trigger to separate Lua
            // callbacks.
            ui.luaToUnityUIEventDelegate(press.gameObject, "OnPressTrigger.OnPressDown", LuaRecorder("down"));
            ui.luaToUnityUIEventDelegate(press.gameObject, "OnPressTrigger.OnPressUp", LuaRecorder("up"));

            toggle.isOn = true;
            slider.value = 0.5f;
            Send<IPointerDownHandler>(press.gameObject, (h, d) => h.OnPointerDown(d));
            // No pointer-up is sent. Deactivating the pressed object alone produces the "up" call.
            press.gameObject.SetActive(false);

            Assert.Equal(new[] { "toggle,true", "slider,0.5", "down", "up" }, LuaCalls());
        }

        [Fact]
        public void WindowsAreMadeFromTheirPrefabsAndFoundByNameAndPath()
        {
            var init = UiRoot();
            var ui = uGUI_LuaManager.GetInstance();
            var parent = init.MainUIRootChild;

            // The window's name is the prefab's name plus "_" and the given suffix, and it is
            // placed under the given parent.
            var box = ui.createWindow(parent, "UIPrefab/CommonUI/UI_WarningBox", "3");
            Assert.Equal("UI_WarningBox_3", box.name);
            Assert.Same(parent.transform, box.transform.parent);
            Assert.Equal("Btn_OK", ui.findChild(box, "Btn_OK").name);
            // findChildByPath takes the full path from the uGUI_Init root down, not a path
            // relative to the window.
            Assert.Same(box.transform.Find("MainFrame/Content").gameObject, ui.findChildByPath(box, "uGUI_Init/UGUI_MainRoot/MainUIRoot/UI_WarningBox_3/MainFrame/Content"));
            Assert.Single(ui.findChilds(box.transform, true));

            lua.DoString("function opened(go) window = go end");
            ui.CreateWindowAsync(parent, "UIPrefab/CommonUI/UI_WarningBox", "4", lua.GetFunction("opened"));
            // Waits up to 30 frames for the asynchronous load to call `opened`, which stores the
            // window in a Lua global.
            Assert.True(EngineHost.RunUntil(() => lua["window"] != null, 30, 0.02f));
            Assert.Same(parent.transform.Find("UI_WarningBox_4").gameObject, lua["window"]);
        }

        [Fact]
        public void DigitShowsEachPlaceAsItsAtlasSpriteAndHidesLeadingZeros()
        {
            LoadBundles();
            var digit = UiObject("vip", null, 60, 20).gameObject.AddComponent<UIDigit>();
            digit.theUnit = UiObject("unit", digit.transform, 20, 20).gameObject.AddComponent<Image>();
            digit.theDecade = UiObject("decade", digit.transform, 20, 20).gameObject.AddComponent<Image>();
            digit.theHundred = UiObject("hundred", digit.transform, 20, 20).gameObject.AddComponent<Image>();

            // For 42, the units place shows VIP_2 and the tens place VIP_4, and the hundreds place
            // is hidden because it would be a leading zero.
            digit.SetNumber(42);

            Assert.Equal("VIP_2", SpriteName(digit.theUnit));
            Assert.Equal("VIP_4", SpriteName(digit.theDecade));
            Assert.True(digit.theDecade.gameObject.activeSelf);
            Assert.False(digit.theHundred.gameObject.activeSelf);
        }

        [Fact]
        public void FlyAnimationWaitsInTheQueuePlaysAndCallsLuaWhenItsClipEnds()
        {
            UiRoot();
            LuaManager.Instance.InitLua();
            bool pooled = false;
            // The resource pool is built in a coroutine on Root; the test waits up to 100 frames
            // for its completion callback.
            Syvelio.GameState.Root.Instance.StartCoroutineJob(Syvelio.ResourcePoolManager.Instance.CreatePoolEx(() => pooled = true));
            Assert.True(EngineHost.RunUntil(() => pooled, 100, 0.02f));

            // The Lua colour is a table with r, g, b and a fields. The callback counts calls in
            // the global Flown.
            Lua(@"uGUI_LuaManager.GetInstance():CreateFlyAni('UIAtlas/AtlasRGB/UI_main_icon/VIP_1', 'UIAtlas/AtlasRGB/UI_main_icon/VIP_2', 'Gold', '+100',
                { r = 1, g = 0.92, b = 0.016, a = 1 }, function() Flown = (Flown or 0) + 1 end)");
            // CreateFlyAni only queues the item, which stays inactive with the first sprite path's
            // icon and the given text.
            var item = UIAnimationPlayQueueManager.Instance.ObtainConsumeQueue.Peek();
            Assert.False(item.gameObject.activeSelf);
            Assert.Equal("VIP_1", SpriteName(item.ConsumeImg.GetComponent<Image>()));
            Assert.Equal("+100", item.ConsumeNumText.text);

            // Playing the queue takes the item out of the queue, activates it and starts its Ani
            // state.
            Lua("uGUI_LuaManager.GetInstance():PlayUIAnimationQueue()");
            EngineHost.RunFrames(2, 0.1f);
            Assert.True(item.gameObject.activeSelf);
            Assert.True(item.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Ani"));
            Assert.Empty(UIAnimationPlayQueueManager.Instance.ObtainConsumeQueue);

            // Once floatAnimationFinish is received, the Lua callback has run exactly once and the
            // item is hidden again.
            item.SendMessage("floatAnimationFinish");
            Assert.Equal(1.0, Convert.ToDouble(Lua("return Flown")[0]));
            Assert.False(item.gameObject.activeSelf);
        }

        [Fact]
        public void UnlockAnimationPopsTheObjectAndMovesItBackToItsPlace()
        {
            var init = UiRoot();
            var go = UiObject("unlocked", init.MainUIRootChild.transform, 50, 50);
            go.anchoredPosition = new Vector2(200, 100);

            // The object is popped from its anchored position (200, 100).
            uGUI_LuaManager.GetInstance().CreateUnLockAni(go.gameObject, 0.3f, 0f);
            EngineHost.RunFrames(3, 0.1f);
            // Three frames in, the object is larger than its normal size.
            Assert.True(go.localScale.x > 1f);

            EngineHost.RunFrames(10, 0.1f);
            // After 1.3 s in total the scale is back to one and the anchored position is the
            // original one.
            Assert.Equal(Vector3.one, go.localScale);
            Assert.Equal(new Vector2(200, 100), go.anchoredPosition);
        }

        [Fact]
        public void FloatItemsFlyToTheirTargetAndReportEachArrivalThenTheGroup()
        {
            var init = UiRoot();
            var target = UiObject("bag", init.MainUIRootChild.transform, 10, 10);
            target.anchoredPosition = new Vector2(300, -200);
            var ui = uGUI_LuaManager.GetInstance();
            lua.DoString("function arrived(id) record('arrived', id) end function done(id) record('done', id) end");

            // The group is created under the top layer with the id "reward"; both Lua callbacks
            // receive that id.
            ui.InitFloatItemGroup("reward", 0, target.gameObject, lua.GetFunction("arrived"), lua.GetFunction("done"));
            ui.AddItemFloatItem("reward", "UIAtlas/AtlasRGB/UI_main_icon/VIP_5");
            ui.AddItemFloatItem("reward", "UIAtlas/AtlasRGB/UI_main_icon/VIP_6");
            var group = init.GetUINode(uGUI_Init.UINodeEnum.MainUIRootTopLayer).transform.Find("reward");
            // Items are added as children of the group in call order, so the second child shows
            // VIP_6.
            Assert.Equal("VIP_6", SpriteName(group.GetChild(1).Find("iconImg").GetComponent<Image>()));
            ui.LaunchFloatItem("reward");

            // Expects one "arrived" for each of the two items, then a single "done" for the group,
            // within 300 frames.
            Assert.True(EngineHost.RunUntil(() => LuaCalls().Length == 3, 300, 0.02f));
            Assert.Equal(new[] { "arrived,reward", "arrived,reward", "done,reward" }, LuaCalls());
            EngineHost.Frame(0.02f);
            // Unity objects convert to false once destroyed, so this passes only if no live
            // children remain one frame after "done".
            Assert.DoesNotContain(group.Cast<Transform>(), t => t);
        }

        [Fact]
        public void EmitterSendsItsPartsToTheTargetAndCallsLuaOnceAllLanded()
        {
            var init = UiRoot();
            var template = UiObject("coin", null, 10, 10).gameObject;
            LuaManager.getInstance().InitLua();

            // The template reaches the chunk through Lua's `...`, and the callback appends each id
            // it receives to `landed`.
            Lua(@"local template = ...; landed = {}
                local m = Syvelio.UI.UIPartEmit.UIPartEmitterManager.Instance
                m:InitEmitter('coins', template, function(id) landed[#landed + 1] = id end)
                m:Emit('coins', 25, {x = 0, y = 0, z = 0}, {x = 400, y = 300, z = 0})", template);
            var emitter = init.GetUINode(uGUI_Init.UINodeEnum.MainUIRootTopLayer).transform.Find("coins");
            EngineHost.RunFrames(2, 0.02f);
            // Two frames after emitting 25 parts, only 1 to 6 of them exist under the emitter, so
            // the parts are released over time.
            Assert.InRange(emitter.childCount, 1, 6);

            // Lua numbers come back to C# as double.
            Assert.True(EngineHost.RunUntil(() => (double)Lua("return #landed")[0] > 0, 300, 0.02f));
            EngineHost.RunFrames(30, 0.02f);
            // After 30 more frames `landed` holds the emitter id once, so the callback ran only
            // once for all 25 parts.
            Assert.Equal("coins", Lua("return table.concat(landed, ',')")[0]);
            Assert.DoesNotContain(emitter.Cast<Transform>(), t => t);
        }

        [Fact]
        public void ResourceCounterRollsToItsNewValueAndShowsTheChangeForAMoment()
        {
            var go = UiObject("gold", null, 100, 20).gameObject;
            // The object is inactive while its fields are assigned, so its Awake and OnEnable run
            // with them already set.
            go.SetActive(false);
            var res = go.AddComponent<UIResource>();
            res.image = UiObject("icon", go.transform, 20, 20).gameObject.AddComponent<Image>();
            var beat = res.image.gameObject.AddComponent<UIBeat>();
            res.text = UiObject("num", go.transform, 80, 20).gameObject.AddComponent<Text>();
            res.change = UiObject("change", go.transform, 80, 20).gameObject.AddComponent<Text>();
            go.SetActive(true);
            EngineHost.Frame(0.1f);

            res.SetResource(100);
            // The change text shows the difference: 600 - 100 = +500.
            res.UpData(600, true);
            Assert.Equal("+500", res.change.text);
            Assert.True(res.change.gameObject.activeSelf);
            EngineHost.RunFrames(5, 0.1f);
            // Half a second in, the number has started rolling but is not yet at 600, and the
            // icon's UIBeat has scaled it up.
            Assert.InRange(int.Parse(res.text.text), 200, 500);
            Assert.True(beat.transform.localScale.x > 1f);

            EngineHost.RunFrames(10, 0.1f);
            Assert.Equal("600", res.text.text);
            Assert.False(res.change.gameObject.activeSelf);
            // When the roll ends, the change label is hidden above its starting point.
            Assert.True(res.change.transform.localPosition.y > 0f);
        }

        [Fact]
        public void BattleViewPlaysASkillAttackAndReportsTheExchangeToLua()
        {
            LoadBundles();
            var view = UiObject("battle", null, 800, 600).gameObject;
            // Each side gets two name slots (Self1, Self2 or Other1, Other2). Its plane group sits
            // under slot 1 and has three plane Images, each with an inactive fire child.
            foreach (var side in new[] { "Self", "Other" })
            {
                for (int i = 1; i <= 2; i++) UiObject("PlayerName", UiObject(side + i, view.transform, 200, 100), 100, 20).gameObject.AddComponent<Text>();
                var group = UiObject(side + "Group", view.transform.Find(side + "1"), 200, 100);
                for (int i = 1; i <= 3; i++) UiObject("fire", UiObject("Plane" + i, group, 30, 30).gameObject.AddComponent<Image>().transform, 30, 30).gameObject.SetActive(false);
            }
            var skills = new GameObject[2];
            for (int s = 0; s < 2; s++)
            {
                // Two skill panels, each with a position tween, the three info texts, an armyImg
                // Image and a skill icon. skills[0] is the one shown for this report.
                var panel = UiObject("panel", UiObject("skill" + s, view.transform, 300, 80), 300, 80);
                panel.gameObject.AddComponent<uTweenLocalPosition>().to = new Vector3(0, 50, 0);
                foreach (var path in new[] { "infoGroup/playerNameText", "infoGroup/skillNameText", "armyImg/armyNameText" })
                {
                    var names = path.Split('/');
                    var holder = panel.Find(names[0]) ?? UiObject(names[0], panel, 100, 20);
                    if (holder.GetComponent<Image>() == null && names[0] == "armyImg") holder.gameObject.AddComponent<Image>();
                    UiObject(names[1], holder, 100, 20).gameObject.AddComponent<Text>();
                }
                UiObject("skillIconImg", UiObject("skillItemGroup", panel, 40, 40), 40, 40).gameObject.AddComponent<Image>();
                skills[s] = panel.gameObject;
            }
            var icon = "UIAtlas/AtlasRGB/UI_main_icon/VIP_";
            // The settings and the report are Lua tables spliced with the atlas path. The plane
            // sprite and the skill panel's army image come from the entries Arm1_4 and
            // UISkillPlane_1_4, which point at VIP_4 and VIP_6.
            lua.DoString(@"
                settings = { PlanePrefix = 'Plane', SpritePrefix = 'Arm{0}_{1}', PlaneClassCount = 2, PlaneMaxCount = 3,
                    AtkFxPath = 'UIPrefab/Battle/HitFx', HitFxPath = 'UIPrefab/Battle/HitFx', MissileFxPath = 'FX/missile_1070',
                    HudTexPath = 'UIPrefab/Battle/HudText', DeadFxPath = 'UIPrefab/Battle/HitFx',
                    SelfPlanePath = 'Self1/SelfGroup', OtherPlanePath = 'Other1/OtherGroup', SelfPlaneParent = 'Self', OtherPlaneParent = 'Other',
                    Arm1_4 = '" + icon + @"4', Arm2_5 = '" + icon + @"5', UISkillPlane_1_4 = '" + icon + @"6' }
                function settings:GetAtkFunc(arm) return 1 end
                function settings:GetPosY(camp, atk, def) return 120 end
                report = { AttackerCamp = 1, AtkArmyIndex = 2, DefArmyIndex = 1, IsShowName = true, AtkerName = 'Ann', DeferName = 'Bob',
                    AtkArm = 4, DefArm = 5, PlayerArmyStates1 = { 0, 1, -1 }, OtherArmyStates1 = { 0, 0, 0 }, AtkMode = 3,
                    SkillName = 'Salvo', SkillArmyName = 'Wing', SkillIcon = '" + icon + @"7', AtkCamp = 1, HudText = '-300',
                    OtherArmyStates2 = { 0, 2, -1 }, ReportIndex = 1, ReturnIndex = 2, PlayerArmIndex = 3, OtherArmIndex = 4 }");
            var battle = view.AddComponent<UIBattleAnimView>();
            battle.InitBattleView(lua.GetTable("settings"), LuaRecorder("ended"));
            battle.InitSkillPanel(skills[0], skills[1]);
            var self = view.transform.Find("Self1/SelfGroup");
            var other = view.transform.Find("Other1/OtherGroup");

            // With AtkArmyIndex 2, the attacking group moves under Self2, which also shows the
            // attacker's name. PlayerArmyStates1 {0, 1, -1} leaves plane 1 as it was, shows plane
            // 2's fire and hides plane 3.
            battle.StartUpOnes(lua.GetTable("report"));
            Assert.Same(view.transform.Find("Self2"), self.parent);
            Assert.Equal("Ann", view.transform.Find("Self2/PlayerName").GetComponent<Text>().text);
            Assert.True(self.Find("Plane2/fire").gameObject.activeSelf);
            Assert.False(self.Find("Plane3").gameObject.activeSelf);
            Assert.Equal("VIP_4", SpriteName(self.Find("Plane1").GetComponent<Image>()));
            Assert.Equal("Salvo", skills[0].transform.Find("infoGroup/skillNameText").GetComponent<Text>().text);
            Assert.Equal("VIP_6", SpriteName(skills[0].transform.Find("armyImg").GetComponent<Image>()));

            // The hud text "-300" appears under the defending group. By then the skill panel is
            // hidden again.
            Assert.True(EngineHost.RunUntil(() => other.GetComponentsInChildren<Text>().Any(t => t.text == "-300"), 100, 0.05f));
            Assert.False(skills[0].activeSelf);
            Assert.True(EngineHost.RunUntil(() => LuaCalls().Length > 0, 100, 0.05f));
            // The end callback receives ReportIndex, ReturnIndex, PlayerArmIndex and
            // OtherArmIndex: 1, 2, 3, 4.
            Assert.Equal(new[] { "ended,1,2,3,4" }, LuaCalls());
            Assert.False(self.gameObject.activeSelf);
            EngineHost.RunFrames(5, 0.05f);
            // After the exchange the defending planes follow OtherArmyStates2 {0, 2, -1}: only
            // plane 1 stays active.
            Assert.Equal(new[] { true, false, false }, new[] { 1, 2, 3 }.Select(i => other.Find("Plane" + i).gameObject.activeSelf));
        }

        [Fact]
        public void SystemMessagesRiseFadeInAndOutAndHide()
        {
            var item = UiObject("msg", null, 200, 30).gameObject;
            var label = item.AddComponent<Text>();
            bool hidden = false;
            // The item is built directly rather than added as a component. The values passed are
            // 40, 0.2, 1 and 0.3, with a callback that marks it hidden.
            var msg = new UISystemMsgItem(item, 40f, 0.2f, 1f, 0.3f, () => hidden = true);
            var popGo = UiObject("pop", null, 200, 30).gameObject;
            var pop = popGo.AddComponent<UISystemMsgPop>();
            pop.titleText = popGo.AddComponent<Text>();
            pop.canvasGroup = popGo.AddComponent<CanvasGroup>();

            msg.PlayPop();
            // Two pops each lift the item by 40, so it ends at y = 80.
            msg.PlayPop();
            msg.PlayAutoHide();
            pop.Show("Saved", Color.green);
            EngineHost.RunFrames(7, 0.1f);
            Assert.Equal(80f, ((RectTransform)item.transform).anchoredPosition.y, 1);
            Assert.Equal(1f, label.color.a, 2);
            // 0.7 s into Show, the pop's alpha is between 0.7 and 0.9.
            Assert.InRange(pop.canvasGroup.alpha, 0.7f, 0.9f);
            Assert.False(hidden);

            // After 1.9 s in total the label has faded out, the hide callback has run and the pop
            // object is inactive.
            EngineHost.RunFrames(12, 0.1f);
            Assert.Equal(0f, label.color.a, 2);
            Assert.True(hidden);
            Assert.False(popGo.activeSelf);
        }

        [Fact]
        public void ServerTimeCountdownsWithoutTextAndOnASliderCallBackOnceAtTheEnd()
        {
            var go = UiObject("timers", null, 100, 20).gameObject;
            var plain = go.AddComponent<CountDownWithoutText>();
            var onSlider = go.AddComponent<UISliderCountDown>();
            onSlider.textComp = UiObject("text", go.transform, 100, 20).gameObject.AddComponent<Text>();
            onSlider.sliderComp = UiObject("slider", go.transform, 100, 20).gameObject.AddComponent<Slider>();
            uint now = GameTime.Instance.GetServerTime();

            // Both timers end two seconds after the current server second. The slider's time is
            // given as an int, while the total of 4 sets the slider's range.
            plain.init(now + 2, LuaRecorder("plain"));
            onSlider.Init(LuaRecorder("slider"), true);
            onSlider.SetTime(4, (int)now + 2, "mm:ss");
            Assert.Matches("^00:0[12]$", onSlider.textComp.text);
            // One to two seconds remain, so the text shows 00:01 or 00:02 and the slider sits
            // between 2 and 3.
            Assert.InRange(onSlider.sliderComp.value, 2f, 3f);

            // Waits in real time, at most 6 s, until both callbacks have run, then runs 2 s more
            // of frames to show that neither repeats.
            for (int i = 0; i < 40 && LuaCalls().Length < 2; i++)
            {
                Thread.Sleep(150);
                EngineHost.Frame(0.25f);
            }
            EngineHost.RunFrames(8, 0.25f);

            // The two timers may finish in either order, so the calls are sorted before comparing.
            Assert.Equal(new[] { "plain", "slider" }, LuaCalls().OrderBy(c => c));
        }

        [Fact]
        public void SliderTimerDropsASecondAtATimeAndCallsLuaAtZero()
        {
            var go = UiObject("bar", null, 100, 20).gameObject;
            var slider = go.AddComponent<Slider>();
            // The Text is never assigned to the timer; it is only named rest_time_text under the
            // slider.
            var text = UiObject("rest_time_text", go.transform, 50, 20).gameObject.AddComponent<Text>();
            var timer = go.AddComponent<UITimerProgressBySlider>();

            // Starts at 3 seconds left out of a total of 4.
            timer.Init(4, 3, "mm:ss", LuaRecorder("over"));
            EngineHost.RunFrames(5, 0.25f);
            // After 1.25 s, one whole second has gone: 3 → 2, and the slider is at 2 / 4 = 0.5.
            Assert.Equal("00:02", text.text);
            Assert.Equal(0.5f, slider.value, 3);

            // 6.25 s in total is well past zero. "over" is recorded once and the slider ends
            // empty.
            EngineHost.RunFrames(20, 0.25f);
            Assert.Equal(new[] { "over" }, LuaCalls());
            Assert.Equal(0f, slider.value, 3);
        }

        [Fact]
        public void TimerAddCountsUpToItsTotalAndCallsLuaOnce()
        {
            var text = UiObject("count", null, 100, 20).gameObject.AddComponent<Text>();
            var add = text.gameObject.AddComponent<UITimerAdd>();
            add.setFormat("{0}s");

            // Counts toward a total of 10, with 2 and 4 as the next two arguments; the text uses
            // the "{0}s" format set above.
            add.init(10, 2, 4, true, LuaRecorder("full"));
            EngineHost.RunFrames(10, 0.1f);
            Assert.Equal("6s", text.text);

            EngineHost.RunFrames(20, 0.1f);
            // Once 10 is reached the count stays there and "full" is recorded once.
            Assert.Equal("10s", text.text);
            Assert.Equal(new[] { "full" }, LuaCalls());
        }

        [Fact]
        public void ClockShowsTheServerTime()
        {
            var clock = UiObject("clock", null, 100, 20).gameObject.AddComponent<UIClock>();
            clock.clockText = clock.gameObject.AddComponent<Text>();
            clock.timeFormat = "yyyy-MM-dd HH";

            // Three 0.6 s frames let the clock refresh at least once.
            EngineHost.RunFrames(3, 0.6f);

            // The clock is expected to show the server time as UTC, in the given format.
            Assert.Equal(DateTime.UtcNow.ToString("yyyy-MM-dd HH"), clock.clockText.text);
        }

        [Fact]
        public void IdleGuideShowsItsHintThenHidesItUntilTheNextRound()
        {
            var guide = new GameObject("guide");
            // The component finds its hint by the name dialogImg under its own object, which
            // starts hidden.
            var dialog = new GameObject("dialogImg");
            dialog.transform.SetParent(guide.transform);
            dialog.SetActive(false);
            guide.AddComponent<IdleGuideTimeControl>();

            // The hint is shown by 1 s, hidden again by 3 s, and back by 10.5 s.
            EngineHost.RunFrames(10, 0.1f);
            Assert.True(dialog.activeSelf);
            EngineHost.RunFrames(20, 0.1f);
            Assert.False(dialog.activeSelf);
            EngineHost.RunFrames(75, 0.1f);
            Assert.True(dialog.activeSelf);
        }

        [Fact]
        public void CenterOnChildSnapsADragToTheNextPageAndTellsLua()
        {
            var view = UiObject("view", null, 210, 100);
            var scroll = view.gameObject.AddComponent<ScrollRect>();
            var content = UiObject("content", view, 840, 100);
            scroll.content = content;
            var grid = content.gameObject.AddComponent<GridLayoutGroup>();
            // Each page takes 200 plus 10 spacing, so neighbouring pages are 210 apart.
            grid.cellSize = new Vector2(200, 100);
            grid.spacing = new Vector2(10, 0);
            for (int i = 0; i < 4; i++) UiObject("page" + i, content, 200, 100);
            var center = view.gameObject.AddComponent<UICenterOnChild>();
            lua.DoString("function centered(go) chosen = go end");

            center.Init(lua.GetFunction("centered"), 0, new GameObject("dot"), 0, 0);
            // Init tells Lua about the first page right away.
            Assert.Equal("page0", ((GameObject)lua["chosen"]).name);

            Send<IBeginDragHandler>(view.gameObject, (h, d) => h.OnBeginDrag(d));
            // The content is moved 60 px between begin and end of the drag, without any drag
            // events in between.
            content.localPosition = new Vector3(-60, 0, 0);
            Send<IEndDragHandler>(view.gameObject, (h, d) => h.OnEndDrag(d));
            EngineHost.RunFrames(30, 0.05f);

            // Releasing after 60 px snaps to page 1 at -1 × 210 = -210, and Lua is told about
            // page1.
            Assert.Equal(-210f, content.localPosition.x, 1);
            Assert.Equal("page1", ((GameObject)lua["chosen"]).name);

            center.MoveToNextRightItem();
            EngineHost.RunFrames(30, 0.05f);
            // Moving right once more goes to -2 × 210 = -420, and moving left again returns Lua's
            // choice to page1.
            Assert.Equal(-420f, content.localPosition.x, 1);
            center.MoveToNextLeftItem();
            EngineHost.RunFrames(30, 0.05f);
            Assert.Equal("page1", ((GameObject)lua["chosen"]).name);
        }

        [Fact]
        public void CenterBySliderMovesToTheChosenItemAndHighlightsIt()
        {
            var view = UiObject("view", null, 600, 200);
            var scroll = view.gameObject.AddComponent<ScrollRect>();
            // A child named Viewport is created beside the content, with the view's size.
            UiObject("Viewport", view, 600, 200);
            var content = UiObject("content", view, 1000, 200);
            scroll.content = content;
            content.gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(200, 200);
            var icons = new Image[5];
            for (int i = 0; i < 5; i++) icons[i] = UiObject("icon", UiObject("item" + i, content, 200, 200), 100, 100).gameObject.AddComponent<Image>();
            var slider = view.gameObject.AddComponent<UICenterOnChildBySlider>();

            // The first frames run before SetCenterItemByIndex, so the component has set itself up
            // first.
            slider.Init(LuaRecorder("selected"), 0, 0, 0);
            EngineHost.RunFrames(2, 0.05f);
            slider.SetCenterItemByIndex(2);
            EngineHost.RunFrames(40, 0.05f);

            // Index 2 is reported to Lua as 3, one higher. The content moves to -2 × 200 = -400.
            Assert.Equal(new[] { "selected,3" }, LuaCalls());
            Assert.Equal(-400f, content.localPosition.x, 1);
            // The centred item's icon is white and the others are grey.
            Assert.Equal(Color.white, icons[2].color);
            Assert.Equal(Color.gray, icons[0].color);
        }

        [Fact]
        public void ItemLoaderMakesAFewItemsAFrameAndReusesThemOnReload()
        {
            var list = UiObject("list", null, 100, 400);
            // The template is a child of the list and is added while the list is inactive, so the
            // loader's Awake and OnEnable see it already assigned.
            list.gameObject.SetActive(false);
            var template = UiObject("item", list, 100, 40).gameObject;
            var loader = list.gameObject.AddComponent<UIItemLoader>();
            loader.itemTemplate = template;
            list.gameObject.SetActive(true);
            loader.Init(LuaRecorder("loaded"));

            loader.Load(6, false);
            EngineHost.Frame(0.02f);
            // The first frame makes only four of the six items. The second frame reaches the
            // sixth, whose call is the sixth entry.
            Assert.Equal(4, LuaCalls().Length);
            EngineHost.Frame(0.02f);
            Assert.StartsWith("loaded,6,", LuaCalls()[5]);

            // Reloading with 2 keeps the six item objects: 7 children, counting the template. Only
            // the list and two items are active, 3 RectTransforms in all, because
            // GetComponentsInChildren(false) also counts the list itself.
            loader.Load(2, false);
            EngineHost.Frame(0.02f);
            Assert.Equal(7, list.childCount);
            Assert.Equal(3, list.GetComponentsInChildren<RectTransform>(false).Length);
            Assert.False(template.activeSelf);
        }

        [Fact]
        public void DescGroupScrollsTheContentUpUntilItsBottomIsInView()
        {
            var viewport = UiObject("viewport", null, 200, 400);
            var content = UiObject("content", viewport, 200, 800);
            var group = UiObject("desc", content, 200, 100);
            // The group sits 250 below the content's top, with a height of 100, inside a 400-high
            // viewport.
            group.anchoredPosition = new Vector2(0, -250);
            var desc = group.gameObject.AddComponent<UIItemPanelDescGroup>();
            desc.viewPort = viewport;
            desc.content = content;

            desc.StartAdjustPos();
            EngineHost.Frame(0.02f);

            // After one frame the content has been moved up by 100.
            Assert.Equal(100f, content.anchoredPosition.y, 1);
        }

        [Fact]
        public void TurntableSpinsAndStopsOnTheChosenSlot()
        {
            var wheel = new GameObject("wheel");
            var marks = new GameObject[12];
            for (int i = 0; i < 12; i++)
            {
                // The slots are named itemTemplate1 to itemTemplate12, and each holds an inactive
                // selectImg.
                var slot = new GameObject("itemTemplate" + (i + 1));
                slot.transform.SetParent(wheel.transform);
                marks[i] = new GameObject("selectImg");
                marks[i].transform.SetParent(slot.transform);
                marks[i].SetActive(false);
            }
            var turntable = wheel.AddComponent<UITurntable>();
            bool ended = false;

            turntable.StartCoroutineExcuteTurntable(() => ended = true, 5);
            // The spin runs inside a coroutine; the test waits up to 400 frames for its end
            // callback.
            Assert.True(EngineHost.RunUntil(() => ended, 400, 0.02f));

            // Target 5 lights only the fifth slot's mark, which is index 4 in this zero-based
            // array.
            Assert.Equal(new[] { 4 }, Enumerable.Range(0, 12).Where(i => marks[i].activeSelf));
        }

        [Fact]
        public void InnerBuildPanelsSlideAwayWhileTheHomeCameraIsDraggedAndTheContentCentresAChild()
        {
            // The home scene's object as the scene holds it (the parts HomeSceneManager looks up).
            var home = new GameObject("HomeScene");
            // Builds each path by reusing the parts that already exist and creating the missing
            // ones.
            foreach (var path in new[] { "carrier_l_01_a/BuildRoot", "island_l_02/BuildRoot", "CameraRoot/cameraDefaultPos", "chestRoot" })
            {
                var parent = home.transform;
                foreach (var part in path.Split('/')) parent = parent.Find(part) ?? UiObject(part, parent, 0, 0);
            }
            // The camera controller sits under CameraRoot, where the manager can reach it through
            // its CameraController.
            var camera = new GameObject("Camera", typeof(Camera), typeof(Syvelio.Common.HomeCameraController));
            camera.transform.SetParent(home.transform.Find("CameraRoot"), false);
            var canvas = UiObject("HomeUICanvasRoot", home.transform, 0, 0);
            UiObject("ImgGroup", canvas, 0, 0);
            UiObject("TextGroup", canvas, 0, 0);
            var manager = home.AddComponent<Syvelio.Scene.HomeSceneManager>();

            var view = UiObject("scroll", null, 400, 300);
            var scroll = view.gameObject.AddComponent<ScrollRect>();
            scroll.vertical = false;
            view.gameObject.AddComponent<ScrollRectPinch>();
            var content = UiObject("content", view, 1200, 300);
            scroll.content = content;
            UiObject("dock", content, 100, 100).anchoredPosition = new Vector2(300, 50);
            var side = UiObject("side", null, 100, 300);
            var slide = side.gameObject.AddComponent<uTweenPosition>();
            slide.to = new Vector3(-200, 0, 0);
            // The side panel's tween starts disabled; the component turns it on to slide the panel
            // to x = -200.
            slide.enabled = false;
            var comp = view.gameObject.AddComponent<UIInnerBuildComp>();
            comp.MainScrollRect = scroll;
            comp.Content = content;
            comp.MaskTransform = UiObject("mask", view, 400, 300);
            comp.slideList.Add(side.gameObject);
            // One frame runs before Init so the new components have started.
            EngineHost.Frame(0.02f);
            comp.Init(0.2f, 0.5f, 2f, 0.2f);

            // Dragging the home camera slides the side panel out, and ending the drag slides it
            // back to 0.
            manager.CameraController.funDrag();
            EngineHost.RunFrames(15, 0.02f);
            Assert.Equal(-200f, side.anchoredPosition.x, 1);
            manager.CameraController.funDradEnd();
            EngineHost.RunFrames(15, 0.02f);
            Assert.Equal(0f, side.anchoredPosition.x, 1);

            comp.NaviToChild(content.Find("dock").gameObject);
            EngineHost.RunFrames(15, 0.02f);
            // The dock's anchored x is 300, so the content moves by -300 to bring it to the
            // centre.
            Assert.Equal(new Vector2(-300, 0), content.anchoredPosition);
            // Init's third argument (2) becomes the pinch component's maximum scale.
            Assert.Equal(2f, view.GetComponent<ScrollRectPinch>().MaxScale);
        }

        [Fact]
        public void SoundComponentsPostTheirEventsWhenShownToggledAndHidden()
        {
            var toggle = new GameObject("tab").AddComponent<Toggle>();
            toggle.isOn = false;
            toggle.gameObject.AddComponent<ToggleSound>();
            var menu = new GameObject("menu");
            menu.AddComponent<MenuSound>();
            var fx = new GameObject("fire");
            var effect = fx.AddComponent<EffectSound>();
            effect.startSound = "Play_Fire";
            effect.overSound = "Play_Fire_End";
            effect.needStop = true;
            var anim = new GameObject("anim").AddComponent<AnimSound>();
            // One frame lets the sound components start. The assertion below expects MenuSound's
            // UI_Main_Open and the effect's Play_Fire first.
            EngineHost.RunFrames(1);

            // Switching the toggle on and straight off posts UI_Click_Select only once.
            toggle.isOn = true;
            toggle.isOn = false;
            menu.SetActive(false);
            menu.SetActive(true);
            // Another frame after the move lets the effect report its new position to the sound
            // engine.
            fx.transform.position = new Vector3(1, 2, 3);
            EngineHost.RunFrames(1);
            fx.SetActive(false);
            anim.SendMessage("Sound", "Play_Step");

            // Hiding the menu posts UI_Main_Close and showing it posts UI_Main_Open. Hiding the
            // effect posts its over sound, because needStop is set, and the Sound message plays
            // the named event.
            Assert.Equal(new[] { "UI_Main_Open", "Play_Fire", "UI_Click_Select", "UI_Main_Close", "UI_Main_Open", "Play_Fire_End", "Play_Step" }, AkSoundEngine.Posted.Select(p => p.Name));
            Assert.Equal(new Vector3(1, 2, 3), AkSoundEngine.Positions[fx].position);
            Assert.Single(AkSoundEngine.Actions, a => a.Name == "Play_Fire" && a.GameObject == fx);
            Assert.Same(anim.gameObject, AkSoundEngine.Posted.Last().GameObject);
            // Playing through AnimSound leaves an AkGameObj on the object, and the event is posted
            // from that object.
            Assert.NotNull(anim.GetComponent<AkGameObj>());
        }

        [Fact]
        public void FollowersTrackTheirTargetsThroughTheCameras()
        {
            var init = UiRoot();
            var root = init.MainUIRootChild.transform;
            var worldCamera = new GameObject("worldCamera").AddComponent<Camera>();
            worldCamera.transform.position = new Vector3(0, 0, -10);
            var ship = new GameObject("ship");
            // The ship is on the world camera's forward axis, 20 units in front of it.
            ship.transform.position = new Vector3(0, 0, 10);
            var label = UiObject("label", root, 50, 20).gameObject.AddComponent<UIFollowTarget>();
            var bar = UiObject("bar", root, 200, 20);
            bar.anchoredPosition = new Vector2(30, 40);
            var glow = UiObject("glow", root, 10, 10).gameObject.AddComponent<UIFixFxFollow>();
            glow.target = bar;

            label.SetFollow(ship, worldCamera);
            EngineHost.Frame(0.02f);
            // A target on the camera's axis maps to the centre, so the label ends at its local
            // origin.
            Assert.Equal(Vector3.zero, label.transform.localPosition);
            Assert.Equal(new Vector3(30, 0, 0), glow.transform.localPosition);
            // Following the bar at anchored (30, 40) with width 200, the glow is expected at x =
            // 30 and scaled to 250.
            Assert.Equal(250f, glow.transform.localScale.x);

            // Moving the ship right moves the label right of centre.
            ship.transform.position = new Vector3(5, 0, 10);
            EngineHost.Frame(0.02f);
            Assert.True(label.transform.localPosition.x > 0f);
        }

        [Fact]
        public void TextDotCutsTextAtItsWidthAndAddsTheMark()
        {
            var text = UiObject("name", null, 100, 20).gameObject.AddComponent<Text>();
            text.fontSize = 10;
            var dot = text.gameObject.AddComponent<UITextDot>();
            dot.limitChar = "..";
            // The text is cut so that it fits 40 units, with ".." added at the end.
            dot.limitWidth = 40;

            text.text = "Commander Nakamura";
            EngineHost.Frame(0.02f);

            Assert.Equal("Comman..", text.text);
        }

        [Fact]
        public void ChatLinksCallLuaWithTheirData()
        {
            var chat = UiObject("chat", null, 400, 20).gameObject;
            chat.AddComponent<Button>();
            var linkText = UiObject("text", chat.transform, 400, 20).gameObject.AddComponent<MessageLinkText>();
            var button = chat.AddComponent<MessageLinkButton>();
            // Lua's '\\d' becomes \d, so posPattern matches digits, a comma and digits. The other
            // patterns are empty.
            lua.DoString(@"link = { text = 'Come to 120,340 now', color = '#ff0', posPattern = '(\\d+)(,)(\\d+)', itemPattern = '', reportPattern = '', data = '' }");

            button.CreateLink(lua.GetTable("link"), LuaRecorder("href"), LuaRecorder("back"));
            // The matched position is wrapped in an <a href=...> tag holding the same text.
            Assert.Equal("Come to <a href=120,340>120,340</a> now", linkText.text);
            var left = ((RectTransform)linkText.transform).rect.xMin;
            // A click 4.5 font sizes from the left edge lands on the link and sends its href. A
            // click one unit in, before the link, makes the second callback run.
            linkText.OnPointerClick(new PointerEventData(null) { position = new Vector2(left + linkText.fontSize * 4.5f, 0) });
            linkText.OnPointerClick(new PointerEventData(null) { position = new Vector2(left + 1, 0) });

            var flag = UiObject("flag", null, 50, 20).gameObject.AddComponent<Text>().gameObject.AddComponent<MessageLinkFlag>();
            // The flag shows its label, "[Sword]", and sends its data, "item:7", when clicked.
            flag.Init("item:7", "[Sword]", "#ff0", LuaRecorder("flag"));
            Send<IPointerClickHandler>(flag.gameObject, (h, d) => h.OnPointerClick(d));

            Assert.Equal(new[] { "href,120,340", "back", "flag,item:7" }, LuaCalls());
            Assert.Equal("[Sword]", flag.GetComponent<Text>().text);

            lua.DoString("plain = { text = 'Hold the gate', color = '#ff0', posPattern = '', itemPattern = '', reportPattern = '', data = '' }");
            // A message with no patterns is left as it is, and the null callbacks are never
            // called.
            button.CreateLink(lua.GetTable("plain"), null, null);
            Assert.Equal("Hold the gate", linkText.text);
        }

        [Fact]
        public void TextMeshOutlineCopiesTheTextIntoEightFadedShadows()
        {
            var go = new GameObject("name");
            var mesh = go.AddComponent<TextMesh>();
            mesh.text = "Fleet";
            mesh.color = new Color(1, 1, 1, 0.5f);
            go.GetComponent<MeshRenderer>().material = new Material(Shader.Find("GUI/Text Shader"));
            go.AddComponent<TextMeshOutline>();

            // Two frames let the outline create its copies and match their colour.
            EngineHost.RunFrames(2, 0.3f);

            var outlines = go.GetComponentsInChildren<TextMesh>().Where(t => t != mesh).ToArray();
            Assert.Equal(8, outlines.Length);
            Assert.All(outlines, t => Assert.Equal("Fleet", t.text));
            // Each outline copy has half the source alpha: 0.5 × 0.5 = 0.25.
            Assert.All(outlines, t => Assert.Equal(0.25f, t.color.a, 3));
        }

        [Fact]
        public void DepthComponentsSetTheSortingOfCanvasesAndRenderers()
        {
            var panel = new GameObject("panel").AddComponent<UIDepth>();
            panel.isUI = true;
            // With isUI set, the depth goes onto a Canvas with override sorting.
            panel.order = 7;
            var fx = new GameObject("fx").AddComponent<UIDepth>();
            fx.order = 3;
            // With includeChildren, the order also reaches the renderer of the child added below.
            fx.includeChildren = true;
            var spark = new GameObject("spark").AddComponent<MeshRenderer>();
            spark.transform.SetParent(fx.transform);
            var sea = new GameObject("sea").AddComponent<MeshRenderer>();
            sea.gameObject.AddComponent<MeshOrderSetting>().layerName = "Sea";

            EngineHost.Frame(0.02f);

            Assert.True(panel.GetComponent<Canvas>().overrideSorting);
            Assert.Equal(7, panel.GetComponent<Canvas>().sortingOrder);
            Assert.Equal(3, spark.sortingOrder);
            Assert.Equal("Sea", sea.sortingLayerName);
        }

        [Fact]
        public void KeyboardLiftsTheInputPanelAndTheUiCamera()
        {
            var init = UiRoot();
            var canvas = init.MainUIRootChild.GetComponent<RectTransform>();
            var panel = UiObject("input", canvas, 300, 100).gameObject.AddComponent<UIInputUpDown>();
            var camera = init.uGUI_Camera.AddComponent<UICameraMacth>();
            camera.btn = UiObject("send", canvas, 50, 50).gameObject.AddComponent<Button>();
            try
            {
                // Opens a keyboard that covers the lower 40% of the screen.
                // TouchScreenKeyboard.area is static, so the finally block clears it for later
                // tests.
                TouchScreenKeyboard.area = new Rect(0, 0, Screen.width, Screen.height * 0.4f);
                EngineHost.RunFrames(5, 0.05f);

                var height = canvas.rect.height;
                var rt = (RectTransform)panel.transform;
                // The panel keeps the top 60% of the canvas, so its bottom offset is 40%, and the
                // camera's viewport starts 0.4 up.
                Assert.Equal(height * 0.6f, rt.rect.height, 1);
                Assert.Equal(height * 0.4f, rt.offsetMin.y, 1);
                Assert.Equal(0.4f, init.uGUI_Camera.GetComponent<Camera>().rect.y, 3);
            }
            finally
            {
                TouchScreenKeyboard.area = new Rect();
            }
        }

        [Fact]
        public void ParticleAdaptionRescalesForAScreenOfAnotherShape()
        {
            var fx = new GameObject("fx").AddComponent<ParticleAdaption>();
            fx.toResolution = new Vector2(1280, 720);
            // A 960 px width against 1280 scales x by 960 / 1280 = 0.75 and leaves y and z at 1.
            Screen.width = 960;

            EngineHost.Frame(0.02f);

            Assert.Equal(new Vector3(0.75f, 1f, 1f), fx.transform.localScale);
        }

        [Fact]
        public void FingerBridgeSendsASwipeToLua()
        {
            var go = new GameObject("bridge");
            var bridge = go.AddComponent<UIFingerEventBridge>();
            bridge.enableSwipe = true;
            bridge.swipeRecognizer = go.AddComponent<SwipeRecognizer>();
            // The callback records whether the direction it receives is UISwipeDirection.Left,
            // which is stored in the global `left`.
            lua.DoString("function swiped(direction) record('swipe', direction == left) end");
            lua["left"] = UISwipeDirection.Left;
            bridge.SetSwipeAction(lua.GetFunction("swiped"));
            EngineHost.Frame(0.02f);

            // A quick 300 px leftward drag over five steps counts as one left swipe.
            DragMouse(new Vector2(600, 300), new Vector2(-300, 0), 5);

            Assert.Equal(new[] { "swipe,true" }, LuaCalls());
        }

        [Fact]
        public void PointerEventsReachTheListenerAndDragTheObject()
        {
            var card = UiObject("card", null, 50, 50).gameObject;
            card.AddComponent<uDragObject>();
            var listener = EventTriggerListener.Get(card);
            var log = new System.Collections.Generic.List<string>();
            // Press events record the down flag, which prints as True or False.
            listener.onPress = (g, down) => log.Add("press " + down);
            listener.onDrag = (g, p) => log.Add("drag");
            listener.onClick = g => log.Add("click");

            Send<IPointerDownHandler>(card, (h, d) => h.OnPointerDown(d));
            // The drag's delta (5, 3) moves the card by the same amount.
            Send<IDragHandler>(card, (h, d) => h.OnDrag(d), new Vector2(5, 3));
            Send<IPointerUpHandler>(card, (h, d) => h.OnPointerUp(d));
            Send<IPointerClickHandler>(card, (h, d) => h.OnPointerClick(d));

            Assert.Equal(new[] { "press True", "drag", "press False", "click" }, log);
            Assert.Equal(new Vector3(5, 3, 0), card.transform.localPosition);
            // Get returns the listener already on the object instead of adding a second one.
            Assert.Same(listener, EventTriggerListener.Get(card));
        }

        [Fact]
        public void ToggleShowsAndHidesItsObjects()
        {
            var toggle = new GameObject("tab").AddComponent<Toggle>();
            toggle.isOn = true;
            var shown = new GameObject("shown");
            var hidden = new GameObject("hidden");
            var objects = toggle.gameObject.AddComponent<ToggleActiveObjects>();
            objects.actives = new[] { shown };
            objects.inactives = new[] { hidden };

            // One frame lets the component apply the toggle's starting state.
            EngineHost.Frame(0.02f);
            Assert.True(shown.activeSelf);
            Assert.False(hidden.activeSelf);

            // Switching the toggle applies its objects immediately, with no frame in between.
            toggle.isOn = false;
            Assert.False(shown.activeSelf);
            Assert.True(hidden.activeSelf);
        }

        [Fact]
        public void ShakingThePhoneCallsLuaOnceAndVibrates()
        {
            var shake = new GameObject("shake").AddComponent<ShakeHandle>();
            shake.Init(LuaRecorder("shaken"), "UIMain");
            // The vibration count is read before shaking so only the new vibration is counted.
            int vibrations = Handheld.VibrateCount;
            EngineHost.Frame(0.05f);

            // Acceleration swings from +4 to -4 over two frames, which counts as one shake: one
            // Lua call and one vibration.
            Input.acceleration = new Vector3(4, 0, 0);
            EngineHost.Frame(0.05f);
            Input.acceleration = new Vector3(-4, 0, 0);
            EngineHost.Frame(0.05f);

            Assert.Equal(new[] { "shaken" }, LuaCalls());
            Assert.Equal(vibrations + 1, Handheld.VibrateCount);
        }

        [Fact]
        public void AutoDestroyRemovesTheObjectAfterItsScaledTime()
        {
            var fx = new GameObject("fx");
            // Set is given 1 and 2.
            fx.AddComponent<AutoDestroy>().Set(1f, 2f);

            EngineHost.RunFrames(4, 0.1f);
            // Unity objects convert to false once destroyed. The object is still alive at 0.4 s
            // and gone by 0.7 s.
            Assert.True(fx);
            EngineHost.RunFrames(3, 0.1f);
            Assert.False(fx);
        }

        [Fact]
        public void RandomIntervalSwitchesTheAnimatorOnAndOff()
        {
            var go = new GameObject("blink");
            var animator = go.AddComponent<Animator>();
            go.AddComponent<AnimRandomInterval>();
            int switches = 0;
            bool last = animator.enabled;

            // 160 frames of 0.1 s give 16 s, counting each change of the animator's enabled flag.
            for (int i = 0; i < 160; i++)
            {
                EngineHost.Frame(0.1f);
                if (animator.enabled != last) switches++;
                last = animator.enabled;
            }

            // The intervals are random, so only a range of switches is checked: between 3 and 16.
            Assert.InRange(switches, 3, 16);
        }

        [Fact]
        public void LuaHearsTheBackKeyAndTheEndOfAGuideAnimation()
        {
            uGUI_Init.GetInstance();
            LoadBundles();
            // The guide's arguments reach Lua as the C# array that SendMessageToLua takes.
            GameHost.Lua("heard = {} Event.AddListener('UI_BACK_PRESS', function() heard[#heard + 1] = 'back' end) " +
                "Event.AddListener('animEnd', function(args) heard[#heard + 1] = args[0] .. '/' .. args.Length end)");
            var guide = new GameObject("guide").AddComponent<AnimGuide>();

            // Escape is held for one frame and then released.
            Input.SetKey(KeyCode.Escape, true);
            EngineHost.Frame(0.02f);
            Input.SetKey(KeyCode.Escape, false);
            guide.SendMessage("AnimEnd", "open");

            var heard = LuaManager.getInstance().GetTable("heard");
            // Lua tables start at 1. The back key is heard first, then the guide's "open" with its
            // one-element array.
            Assert.Equal(new object[] { "back", "open/1" }, new[] { heard[1], heard[2] });
        }

        [Fact]
        public void CellAnimationTriggersItsClipsAndHidesAtTheCloseKey()
        {
            var cell = new GameObject("cell");
            var animator = cell.AddComponent<Animator>();
            var anim = cell.AddComponent<CellObjectAnim>();
            anim.AnimController = animator;

            // Hiding sets the close parameter and marks the cell hidden at once.
            anim.Show(false);
            Assert.True(animator.GetBool("close"));
            Assert.False(anim.IsVisible);

            cell.SendMessage("CloseKeyEvent");
            Assert.False(anim.IsVisible);
            // A close key while still hidden moves the object away from the origin.
            Assert.NotEqual(Vector3.zero, cell.transform.position);

            anim.Show(true);
            // Showing sets the open parameter and marks the cell visible.
            Assert.True(animator.GetBool("open"));
            Assert.True(anim.IsVisible);

            // Shown again before the close clip ends: its close key leaves the object in place.
            cell.transform.position = Vector3.zero;
            anim.Show(false);
            anim.Show(true);
            cell.SendMessage("CloseKeyEvent");
            Assert.True(anim.IsVisible);
            Assert.Equal(Vector3.zero, cell.transform.position);
        }

        [Fact]
        public void LookAtMainCameraKeepsItsWorldRotation()
        {
            var ship = new GameObject("ship");
            ship.transform.rotation = Quaternion.Euler(0, 90, 0);
            var hud = new GameObject("hud").AddComponent<LookAtMainCamera>();
            // The hud is a child of a ship turned 90° about y.
            hud.transform.SetParent(ship.transform, false);

            EngineHost.Frame(0.02f);

            // The hud's world rotation is (45, 45, 0) whatever the parent's rotation, within 0.01
            // degrees.
            Assert.True(Quaternion.Angle(Quaternion.Euler(45, 45, 0), hud.transform.rotation) < 0.01f);
        }

        [Fact]
        public void DelayHidesItsObjectAndShowsItAgainAfterItsTime()
        {
            var delayed = new GameObject("delayed");
            var child = new GameObject("child");
            child.transform.SetParent(delayed.transform);
            delayed.AddComponent<Delay>().delayTime = 0.5f;

            // After the first frame both the object and its child are inactive, each by its own
            // flag.
            EngineHost.Frame(0.1f);
            Assert.False(delayed.activeSelf);
            Assert.False(child.activeSelf);

            // 0.7 s in total is past the 0.5 s delay, so both are active again.
            EngineHost.RunFrames(6, 0.1f);
            Assert.True(delayed.activeSelf);
            Assert.True(child.activeSelf);
        }
    }
}
