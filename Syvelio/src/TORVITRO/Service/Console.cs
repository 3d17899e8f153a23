/*
 * Collects the messages Unity reports through Application.logMessageReceived and shows them, one
 * page at a time, in an on-screen window built from a prefab. Run subscribes to the log event and
 * then requests the asset manager service. When the manager arrives, a state machine enters a
 * setup state that loads and instantiates the window. A later Pulse then moves it to a ready
 * state, which marks the console ready, tells the runner and draws the current page. Messages that
 * arrive before that point are stored but not drawn until then. Vertical drags on the output panel
 * change pages, and the clear button empties the list.
 */
using TORVITRO.Core;
using GG.ServiceFramework;
using TORVITRO.ServiceFramework.UnityPlatform;

using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//----------------------------------------------------------------------
namespace TORVITRO.Service
{
    //----------------------------------------------------------------------
    public class Console : IService
    {
        //----------------------------------------------------------------------
        IServiceRunner mRunner = null;
        IAssetManager mManager = null;

        /// <summary>
        /// Gates Show, so no page is drawn until ConsoleReadyState has called Ready.
        /// </summary>
        bool mIsReady = false;

        GameObject mWindow = null;

        /// <summary>
        /// Every received message is appended here and never trimmed except by the clear button.
        /// </summary>
        List<Log> mLogs = null;
        int mPageIndex = 0;
        /// <summary>
        /// One Text row per visible line; a page holds exactly mLogItems.Length messages.
        /// </summary>
        Text[] mLogItems = null;
        /// <summary>
        /// Screen y of the pointer when a drag began, compared against the y where it ends.
        /// </summary>
        float mOriginalPosition = 0.0f;

        /// <summary>
        /// Stays null until the asset manager arrives, so Pulse does nothing before then.
        /// </summary>
        StateMachine mController = null;

        //----------------------------------------------------------------------
        public Console()
        {
        }

        //----------------------------------------------------------------------
        #region IService interfaces
        //----------------------------------------------------------------------
        public void Run(IServiceRunner pRunner)
        {
            mRunner = pRunner;

            mIsReady = false;

            mLogs = new List<Log>();

            // Subscribed before the window exists, so early messages are kept; Terminate removes
            // this handler.
            Application.logMessageReceived += _TrackLogCallback;

            var tTask = new ServiceTask(new string[] { "com.norravel.ggservice.assetmanager" });
            tTask.Start().Continue((pTask) => {
                var tServices = pTask.Result as IService[];
                // The first result is taken as the asset manager, matching the single id requested
                // above.
                mManager = tServices[0] as IAssetManager;

                mController = new StateMachine(this);

                mController.ChangeState(new ConsoleSetupWindowState());

                return null;
            });
        }

        public void Pulse(float pDelta)
        {
            if(mController != null)
                mController.Pulse(pDelta);
        }

        public void Terminate()
        {
            Application.logMessageReceived -= _TrackLogCallback;
        }

        public string Id
        {
            get
            {
                return "com.norravel.ggservice.console";
            }
        }
        #endregion

        //----------------------------------------------------------------------
        internal IAssetManager Manager
        {
            get {
                return this.mManager;
            }
        }

        internal void SetupWindow(GameObject pWindow)
        {
            mWindow = pWindow;
            mWindow.name = "com.norravel.ggservice.console";

            // Keeps the window alive across scene loads.
            MonoBehaviour.DontDestroyOnLoad(mWindow);

            var tCanvas = mWindow.GetComponent<Canvas>();
            tCanvas.worldCamera = Camera.main;

            var tTransform = mWindow.transform;
            var tOutputPanel = tTransform.FindChild("OutputPanel").gameObject;

            var tRect = tOutputPanel.GetComponent<RectTransform>();
            Diagnosis.L("Console window size: " + tRect.rect);

            var tTrigger = tOutputPanel.GetComponentInChildren<EventTrigger>();

            tTrigger.Add(EventTriggerType.BeginDrag, _OnBeginDrag);
            tTrigger.Add(EventTriggerType.EndDrag, _OnEndDrag);

            var tConsoleButton = tTransform.FindChild("ConsoleButton").GetComponent<Button>();
            tConsoleButton.onClick.AddListener(() =>
            {
                tOutputPanel.SetActive(!tOutputPanel.activeSelf);
            });

            var tClearButton = tTransform.Find("OutputPanel/ClearButton").GetComponent<Button>();
            tClearButton.onClick.AddListener(() =>
            {
                _ClearLog();
            });

            var tTemplate = tTransform.Find("OutputPanel/Scroll View/Viewport/Content/_LogTemplate").gameObject;

            // One row per 16 units of panel height, rounded down; a 330-high panel gives 20 rows:
            // the template plus 19 clones.
            int tHeight = Mathf.FloorToInt(tRect.rect.height / 16.0f);
            mLogItems = new Text[tHeight];
            mLogItems[0] = tTemplate.GetComponent<Text>();
            mLogItems[0].text = "";

            for (int i = 0; i < tHeight - 1; ++i)
            {
                var tLogItem = GameObject.Instantiate(tTemplate) as GameObject;

                // Clones go under the template's parent so the scroll content lays them out
                // alongside it.
                tLogItem.transform.SetParent(tTemplate.transform.parent);

                // Scale is reset after reparenting so clones match the template's size.
                tLogItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                mLogItems[i + 1] = tLogItem.GetComponent<Text>();
                mLogItems[i + 1].text = "";
            }
        }

        internal void Show()
        {
            if(mIsReady)
            {
                _FlipToPage(mPageIndex);
            }
        }

        internal void Ready()
        {
            mIsReady = true;

            mRunner.Ready();
        }

        /// <summary>
        /// Each message is stored and the current page redrawn; before Ready, Show skips the
        /// redraw.
        /// </summary>
        void _TrackLogCallback(string pCondition, string pStackTrace, LogType pType)
        {
            mLogs.Add(new Log(pCondition, pStackTrace, pType));

            Show();
        }

        void _ClearLog()
        {
            mLogs.Clear();
            // Returns to page 0 and redraws, which blanks every row because the list is empty.
            _FlipToPage(mPageIndex = 0);
        }

        void _OnBeginDrag(BaseEventData pData)
        {
            var tEventData = pData as PointerEventData;

            mOriginalPosition = tEventData.position.y;
        }

        void _OnEndDrag(BaseEventData pData)
        {
            var tEventData = pData as PointerEventData;

            var tOffset = tEventData.position.y - mOriginalPosition;

            // Screen y grows upward, so a downward drag steps back a page, clamped at 0. An upward
            // drag steps forward unless the new page would start past the last message. With 20
            // rows and 45 messages, moving from page 2 gives 3*20 = 60 >= 45, so the index returns
            // to 2. With no messages the index stays at 0.
            if (tOffset < 0.0f)
            {
                if (--mPageIndex < 0) {
                    mPageIndex = 0;
                }
            }
            else {
                if (++mPageIndex * mLogItems.Length >= mLogs.Count)
                {
                    --mPageIndex;
                }
                
            }
            _FlipToPage(mPageIndex);
        }

        void _FlipToPage(int pIndex)
        {
            if (mLogItems == null)
                return;

            for (int i = 0; i < mLogItems.Length; ++i)
            {
                // Absolute message index for this row; row 3 of page 2 with 20 rows shows message
                // 43.
                var tIndex = i + pIndex * mLogItems.Length;

                var tLogItem = mLogItems[i];

                if (tIndex < mLogs.Count)
                {
                    var tLog = mLogs[tIndex];
                    tLogItem.text = tIndex + " > " + tLog.Condition;

                    // Only Log, Warning and Error set a colour; other types keep whatever colour
                    // the row last had.
                    switch (tLog.Type)
                    {
                        case LogType.Log:
                            tLogItem.color = Color.white;
                            break;

                        case LogType.Warning:
                            tLogItem.color = Color.yellow;
                            break;

                        case LogType.Error:
                            tLogItem.color = Color.red;
                            break;
                    }
                }
                else
                {
                    // Rows past the last message are blanked so stale text from another page does
                    // not remain.
                    tLogItem.text = "";
                }
            }
        }
    }

    //----------------------------------------------------------------------
    class Log
    {
        /// <summary>
        /// Holds one received message; the stack trace is stored but not displayed by this window.
        /// </summary>
        string mCondition = null;
        string mStackTrace = null;
        LogType mType = LogType.Log;

        public Log(string pCondition, string pStackTrace, LogType pType) {
            mCondition = pCondition;
            mStackTrace = pStackTrace;
            mType = pType;
        }

        public string Condition
        {
            get { return mCondition; }
        }

        public string StackTrace
        {
            get { return mStackTrace; }
        }

        public LogType Type
        {
            get { return mType; }
        }
    }

    //----------------------------------------------------------------------
    class ConsoleSetupWindowState : State
    {
        /// <summary>
        /// Set from the load callback and polled in Execute, so the state change happens on a Pulse
        /// rather than inside the callback.
        /// </summary>
        bool mCompleted = false;

        public override void Enter(StateMachine pStateMachine)
        {
            base.Enter(pStateMachine);

            Diagnosis.L("Console is starting setup.");

            string tPath = "Assets/Resources/ConsoleWindow.prefab";
            var tConsole = pStateMachine.Model as Console;
            tConsole.Manager.Load(tPath).Continue((pTask) =>
            {
                var tResult = pTask.Result;
            
                Diagnosis.L("Console is creating window.");

                // If the load yields null, no window is built and mLogItems stays null, so later
                // redraws return early; setup still completes.
                if (tResult != null)
                {
                    var tGameObject = GameObject.Instantiate(tResult as UnityEngine.Object) as GameObject;
                    tConsole.SetupWindow(tGameObject);
                }

                mCompleted = true;

                return null;
            });          
        }
        
        public override void Execute(StateMachine pStateMachine, float pDelta)
        {
            base.Execute(pStateMachine, pDelta);

            if (mCompleted)
            {
                pStateMachine.ChangeState(new ConsoleReadyState());
            }
        }
    }

    class ConsoleReadyState : State
    {
        public override void Enter(StateMachine pStateMachine)
        {
            base.Enter(pStateMachine);

            var tConsole = pStateMachine.Model as Console;

            // Ready runs before Show so mIsReady is already true and Show actually draws the
            // stored messages.
            tConsole.Ready();

            tConsole.Show();

            Diagnosis.L("Console is ready.");
        }
    }

    //----------------------------------------------------------------------
}
//----------------------------------------------------------------------
