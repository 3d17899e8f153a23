/*
 * Builds and indexes the UI hierarchy under a singleton MonoBehaviour and runs Lua callbacks on
 * Unity's clock. InitUGUI loads the root prefab once, parents it under this object and fills
 * nodeDic from the nodeConfig paths, so GetUINode can look nodes up by enum. OnResetInstance
 * destroys that root and clears the lookup and every callback collection. Lua can register
 * one-shot delayed calls, named delayed calls, keyed repeat functions and plain functions that run
 * every 10 seconds. Update advances the delayed and keyed calls each frame, while Start's
 * InvokeRepeating drives the plain list. The class also wires Lua functions to uGUI component
 * events, polls for objects by name, plays a queued effect sequence and forwards Escape presses to
 * Lua.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Syvelio.Common;
using UnityEngine.UI;
using LuaInterface;
using Syvelio.Util;

public class uGUI_Init : TSingletonMono<uGUI_Init>
{
  /// <summary>
  /// Maps each node enum to its path under the root prefab. It is read only by InitUGUI, and Add
  /// throws on a repeated enum, so each enum appears once.
  /// </summary>
  private Dictionary<UINodeEnum, string> nodeConfig;
  /// <summary>
  /// Keyed by the enum's int value and filled by InitUGUI. Each entry holds whatever
  /// TransFindChildByPath returned for its configured path.
  /// </summary>
  private Dictionary<int, GameObject> nodeDic;
  /// <summary>
  /// The instantiated root prefab. A non-null value makes InitUGUI return early; a null value makes
  /// OnResetInstance return early.
  /// </summary>
  private GameObject MainRoot;

  private List<LuaFunctionInvokeStruct> luaExecuteInvokeList;
  /// <summary>
  /// Called by UpdateRepeate every 10 seconds. Entries leave this list only when OnResetInstance
  /// clears it.
  /// </summary>
  private List<LuaFunction> luaRepeatInvokeList;
  private Dictionary<string, LuaRepeatInvokeFunction> luaRepeatInvokeFunctionDic;
  /// <summary>
  /// A scratch buffer of keys that Update fills during its walk and empties afterwards.
  /// </summary>
  private List<string> luaRepeatInvokeFunctionDeleteList;
  /// <summary>
  /// Set by the "ShowGM" event type. A later registration replaces the earlier one.
  /// </summary>
  private System.Action luaShowGM;
  private UIFormAnimation uiFormAnimation;
  private ScreenAlert screenAlert;
  /// <summary>
  /// Holds the running Find search, so StarToFindGameObject can stop it before starting a new one.
  /// </summary>
  private Coroutine findCoroutine;
  public GameObject MainUIRootChild
  {
    get
    {
      return GetUINode(UINodeEnum.MainUIRoot);
    }
  }
  public GameObject uGUI_Camera
  {
    get
    {
      return GetUINode(UINodeEnum.UICamera);
    }
  }

  /// <summary>
  /// Creates every collection here, so registrations and lookups work before InitUGUI runs.
  /// </summary>
  public uGUI_Init()
  {
    nodeConfig = new Dictionary<UINodeEnum, string>();
    nodeConfig.Add(UINodeEnum.UICamera, "UICamera");
    nodeConfig.Add(UINodeEnum.UICache, "UICache");
    nodeConfig.Add(UINodeEnum.MainUIRoot, "MainUIRoot");
    nodeConfig.Add(UINodeEnum.MainUIRootTopLayer, "MainUIRoot/TopLayer");
    nodeConfig.Add(UINodeEnum.UIRootObj, "UIRootObj");
    nodeConfig.Add(UINodeEnum.UILock, "UILock");
    nodeDic = new Dictionary<int, GameObject>();

    luaExecuteInvokeList = new List<LuaFunctionInvokeStruct>();
    luaRepeatInvokeList = new List<LuaFunction>();
    luaRepeatInvokeFunctionDic = new Dictionary<string, LuaRepeatInvokeFunction>();
    luaRepeatInvokeFunctionDeleteList = new List<string>();
  }

  public static uGUI_Init GetInstance()
  {
    return TSingletonMono<uGUI_Init>.Instance;
  }


  /// <summary>
  /// InitAkGameObject sets this to the UI camera node. It stays null until InitUGUI has run.
  /// </summary>
  public GameObject UIAkGameObject { get; private set; }

  /// <summary>
  /// A delayed Lua call. The outer Update does not use invokeState; it counts invokeTime down with
  /// SubTime, while invokeState instead measures real time since construction.
  /// </summary>
  public class LuaFunctionInvokeStruct
  {
    public LuaFunction luaFunc;
    public float invokeTime;
    public float startTime;
    public string luaName;
    public LuaFunctionInvokeStruct()
    {
      startTime = Time.realtimeSinceStartup;
    }

    //当调用lua的时间是大于等于指定时间的时候，调用lua层 成功返回true 不成功返回false
    public bool invokeState()
    {
      // Example: with startTime 100 and invokeTime 2, the call fires once realtimeSinceStartup
      // reaches 102.
      if ((Time.realtimeSinceStartup - startTime) >= invokeTime)
      {
        luaFunc.Call();
        return true;
      }
      return false;
    }

    public void SubTime()
    {
      // Uses the scaled frame time, so this countdown follows Time.timeScale. Example: invokeTime
      // 0.05 with deltaTime 0.02 goes 0.03, 0.01, -0.01, and the fourth Update fires it.
      invokeTime -= Time.deltaTime;
    }
  }

  /// <summary>
  /// A keyed repeating Lua call. countDown starts at 0, so the first Update calls it at once. An
  /// expectInvokeCount of -1 means no limit, and 0 means it never runs.
  /// </summary>
  public class LuaRepeatInvokeFunction
  {
    public LuaFunction luaFunc;
    public float interval;
    public string key = string.Empty;
    public float countDown;
    public int invokeCount;
    public int expectInvokeCount = -1;
    public LuaRepeatInvokeFunction()
    {

    }

    public void Update()
    {
      if (luaFunc == null || interval <= 0 || expectInvokeCount == 0)
      {
        return;
      }

      // Example: with expectInvokeCount 3, the function stops after the third call.
      if (expectInvokeCount >= 0 && expectInvokeCount <= invokeCount)
      {
        return;
      }

      countDown -= Time.deltaTime;
      // Fires at most once per frame, even when deltaTime spans several intervals. countDown
      // resets to interval, so the overshoot is dropped.
      if (countDown <= 0)
      {
        luaFunc.Call();
        invokeCount++;
        countDown = interval;
      }
    }

    public bool CanDelete()
    {
      // Matches Update's early returns. An entry becomes deletable in the same frame its last
      // expected call is made.
      if (luaFunc == null || interval <= 0 || expectInvokeCount == 0)
      {
        return true;
      }
      if (expectInvokeCount >= 0 && expectInvokeCount <= invokeCount)
      {
        return true;
      }
      return false;
    }
  }

  public enum UINodeEnum
  {
    UICamera = 0,
    UICache = 1,
    MainUIRoot = 2,
    MainUIRootTopLayer = 3,
    UIRootObj = 4,
    UILock = 5,
  }

  void Start()
  {
    // Calls UpdateRepeate at once, then every 10 seconds.
    InvokeRepeating("UpdateRepeate", 0, 10);
  }

  void UpdateRepeate()
  {
    // A copy is walked, as a callback may add another.
    foreach (var func in luaRepeatInvokeList.ToArray())
    {
      func.Call();
    }
  }

  //每帧执行lua层传入的委托
  void Update()
  {
    if (luaExecuteInvokeList.Count != 0)
    {
      // Walks a copy backwards, because a callback may add entries or remove named ones; an entry
      // removed meanwhile is skipped.
      LuaFunctionInvokeStruct[] invokes = luaExecuteInvokeList.ToArray();
      for (int i = invokes.Length - 1; i >= 0; i--)
      {
        if (!luaExecuteInvokeList.Contains(invokes[i]))
        {
          continue;
        }
        // An entry fires on the first frame its remaining time is zero or less, so a zero or
        // negative delay fires on the next Update. A null luaFunc is removed without a call.
        if (invokes[i].invokeTime <= 0f)
        {
          if (invokes[i].luaFunc != null)
          {
            invokes[i].luaFunc.Call();
          }
          luaExecuteInvokeList.Remove(invokes[i]);
        }
        else
        {
          invokes[i].SubTime();
        }
      }

    }

    if (luaRepeatInvokeFunctionDic.Count > 0)
    {
      // A callback may add or remove repeat functions, so a copy is walked and an entry removed
      // meanwhile is skipped.
      foreach (var item in new List<KeyValuePair<string, LuaRepeatInvokeFunction>>(luaRepeatInvokeFunctionDic))
      {
        LuaRepeatInvokeFunction current;
        if (!luaRepeatInvokeFunctionDic.TryGetValue(item.Key, out current) || current != item.Value)
        {
          continue;
        }
        item.Value.Update();
        if (item.Value.CanDelete())
        {
          // Removal waits until the walk ends. Collecting the keys first keeps the loop from
          // changing the dictionary it was copied from.
          luaRepeatInvokeFunctionDeleteList.Add(item.Key);
        }
      }
      if (luaRepeatInvokeFunctionDeleteList.Count > 0)
      {
        foreach (var item in luaRepeatInvokeFunctionDeleteList)
        {
          luaRepeatInvokeFunctionDic.Remove(item);
        }
        luaRepeatInvokeFunctionDeleteList.Clear();
      }
    }
    // Runs the back-key check every frame after the Lua callbacks.
    UpdateAndroidBackHandle();
  }
  /// <summary>
  /// 添加一个lua层的反复执行函数
  /// </summary>
  public void AddLuaFunctionRepeateInvoke(LuaFunction luaFunction)
  {
    if (luaFunction != null)
    {
      // Null functions are ignored. A function added twice is called twice per tick.
      luaRepeatInvokeList.Add(luaFunction);
    }
  }

  public bool AddRepeatFunction(LuaRepeatInvokeFunction func)
  {
    // A key that is already present is rejected with false, and the existing entry is kept.
    if (luaRepeatInvokeFunctionDic.ContainsKey(func.key))
    {
      return false;
    }
    luaRepeatInvokeFunctionDic[func.key] = func;
    return true;
  }

  public void RemoveRepeatFunction(string key)
  {
    if (luaRepeatInvokeFunctionDic.ContainsKey(key))
    {
      // If this is called from a callback during Update's walk, the copied entry is skipped by the
      // TryGetValue check.
      luaRepeatInvokeFunctionDic.Remove(key);
    }
  }


  /// <summary>
  /// 传递lua函数委托跟调用时间
  /// </summary>
  public void DelegateLuaFunctionToUnityInvoke(System.Collections.ArrayList args)
  {
    // Expects [function, delay]. The delay is parsed from its string form, so numbers and numeric
    // strings both work. A failed parse is caught and only logged. A first argument that is not a
    // LuaFunction becomes null, and the entry is still queued.
    if (args.Count != 2)
    {
      Debug.Log("参数有误");
      return;
    }
    try
    {
      LuaFunction func = args[0] as LuaFunction;
      float InvokeTime = float.Parse(args[1].ToString());

      LuaFunctionInvokeStruct StructInvoke = new LuaFunctionInvokeStruct();
      StructInvoke.luaFunc = func;
      StructInvoke.invokeTime = InvokeTime;


      luaExecuteInvokeList.Add(StructInvoke);
    }
    catch
    {
      Debug.Log("参数有误");
    }
  }

  /// <summary>
  /// Same as DelegateLuaFunctionToUnityInvoke, with a third argument for the name that
  /// RemoveDelegateLuaFunctionToUnityInovke matches on.
  /// </summary>
  public void DelegateLuaFunctionToUnityInvokeName(System.Collections.ArrayList args)
  {
    if (args.Count != 3)
    {
      Debug.Log("参数有误");
      return;
    }
    try
    {
      LuaFunction func = args[0] as LuaFunction;
      float InvokeTime = float.Parse(args[1].ToString());
      string funcName = args[2].ToString();


      LuaFunctionInvokeStruct StructInvoke = new LuaFunctionInvokeStruct();
      StructInvoke.luaFunc = func;
      StructInvoke.invokeTime = InvokeTime;
      StructInvoke.luaName = funcName;
      luaExecuteInvokeList.Add(StructInvoke);
    }
    catch
    {
      Debug.Log("参数有误");
    }
  }

  public void RemoveDelegateLuaFunctionToUnityInovke(System.Collections.ArrayList args)
  {
    if (args.Count != 2)
    {
      Debug.Log("参数有误");
      return;
    }
    try
    {
      LuaFunction func = args[0] as LuaFunction;
      string luaName = args[1].ToString();

      // Removes every pending entry with this name, however many share it. Nothing has fired yet
      // for an entry removed here.
      luaExecuteInvokeList.RemoveAll(q => q.luaName == luaName);
    }
    catch
    {
      Debug.Log("参数有误");
    }
  }

  /// <summary>
  /// Expects [GameObject, event type, function]. Toggle, Slider and InputField clear their old
  /// listeners, so re-registering replaces the handler. The other component cases append, so
  /// registering twice calls twice. An unknown type does nothing. A missing component or a bad list
  /// throws, which is caught and logged.
  /// </summary>
  public void luaToUnityUIEventDelegate(object args)
  {
    try
    {
      System.Collections.ArrayList argList = args as System.Collections.ArrayList;
      GameObject go = argList[0] as GameObject;
      string eventType = argList[1].ToString();
      LuaFunction func = argList[2] as LuaFunction;

      switch (eventType)
      {
        case "Button":
          go.GetComponent<Button>().onClick.AddListener(() =>
          {
            func.Call(go);
          });
          break;
        case "Toggle":
          go.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
          go.GetComponent<Toggle>().onValueChanged.AddListener((bool isSelect) =>
          {
            func.Call(isSelect);
          });
          break;
        case "Slider":
          go.GetComponent<Slider>().onValueChanged.RemoveAllListeners();
          go.GetComponent<Slider>().onValueChanged.AddListener((float value) =>
          {
            func.Call(value);
          });
          break;
        case "InputField":
          go.GetComponent<InputField>().onEndEdit.RemoveAllListeners();
          go.GetComponent<InputField>().onEndEdit.AddListener((string value) =>
          {
            func.Call(value);
          });
          break;
        case "MessageInputField.ValueChanged":
          go.GetComponent<MessageInputField>().onValueChanged.AddListener((string value) =>
          {
            func.Call(value);
          });
          break;
        case "MessageInputField.EndEdit":
          go.GetComponent<MessageInputField>().onEndEdit.AddListener((string value) =>
          {
            func.Call(value);
          });
          break;
        case "MessageInputField.Send":
          go.GetComponent<MessageInputField>().onSend.AddListener(() =>
          {
            func.Call();
          });
          break;
        case "RepeatPress":
          go.GetComponent<RepeatPressEventTrigger>().longPressEvent.AddListener(() =>
          {
            func.Call();
          });
          break;

        case "OnPressTrigger.OnPressDown":
          go.GetComponent<OnPressEventTrigger>().onPointerDownCallback.AddListener(() =>
          {
            func.Call();
          });
          break;
        case "OnPressTrigger.OnPressUp":
          go.GetComponent<OnPressEventTrigger>().onPointerUpCallback.AddListener(() =>
          {
            func.Call();
          });
          break;
        case "OnPressTrigger.OnPressCancel":
          go.GetComponent<OnPressEventTrigger>().onPointerCancelCallback.AddListener(() =>
          {
            func.Call();
          });
          break;
        case "ShowGM":
          // Stores the function instead of attaching it; ShowGM calls the stored function.
          luaShowGM = () =>
          {
            func.Call();
          };
          break;
      }
    }
    catch
    {
      Debug.LogError("uGUI_Init消息监听失败");
    }
  }

  public void ShowGM()
  {
    if (luaShowGM != null)
    {
      luaShowGM();
    }
  }


  /// <summary>
  /// 开始寻找物体
  /// </summary>
  public void StarToFindGameObject(System.Collections.ArrayList agrs)
  {
    // Expects [object name, callback taking the found GameObject].
    if (agrs == null || agrs.Count != 2)
    {
      Syvelio.Util.Logger.LogError("StarToFindGameObject执行失败");
      return;
    }

    if (findCoroutine != null)
    {
      StopCoroutine(findCoroutine);
    }

    string arg1 = agrs[0] as string;
    System.Action<GameObject> findFinishCallBack = agrs[1] as System.Action<GameObject>;


    findCoroutine = StartCoroutine(Find(arg1, findFinishCallBack));
  }

  /// <summary>
  /// 寻找物体
  /// </summary>
  public IEnumerator Find(string objName, System.Action<GameObject> findFinishCallBack)
  {
    // The first lookup waits for the end of the current frame, then repeats every 0.1 seconds with
    // no time limit. GameObject.Find sees only active objects, so an inactive or absent object
    // keeps the search polling.
    yield return new WaitForEndOfFrame();
    while (true)
    {
      GameObject go = GameObject.Find(objName);
      if (go != null)
      {
        if (findFinishCallBack != null)
        {
          findFinishCallBack(go);
        }
        yield break;
      }
      yield return new WaitForSeconds(0.1f);
    }
  }

  /// <summary>
  /// 播放在队列里面的特效。
  /// </summary>
  public void PlayUIAnimationQueue()
  {
    // Started by name. Each call starts another loop, and concurrent loops dequeue from the same
    // queue in turn.
    StartCoroutine("PlayQueue");
  }

  //播放队列里面的一个元素
  public IEnumerator PlayQueue()
  {
    // The queue count is re-read on every pass, so items enqueued while waiting are also played.
    while (UIAnimationPlayQueueManager.Instance.ObtainConsumeQueue.Count > 0)
    {
      ObtainConsume go = UIAnimationPlayQueueManager.Instance.ObtainConsumeQueue.Dequeue();
      go.gameObject.SetActive(true);
      go.Play();
      yield return new WaitForSeconds(UIAnimationPlayQueueManager.Instance.nextObtainConsumeTime);
    }
  }

  #region UGUI
  //UI界面的切换动画
  public void PlayUIPopIn(GameObject pFormObj)
  {
    // uiFormAnimation is null until InitUGUI has run.
    uiFormAnimation.PlayUIPopIn(pFormObj);
  }
  //UI界面的隐藏动画
  public void PlayUIPopBack(GameObject pFormObj)
  {
    uiFormAnimation.PlayUIPopBack(pFormObj);
  }
  public GameObject GetUINode(UINodeEnum nodeEnum)
  {
    GameObject obj = null;
    int intValue = (int)nodeEnum;
    // A node missing from nodeDic, for example before InitUGUI or after a reset, yields null.
    if (nodeDic.TryGetValue(intValue, out obj))
    {
      return obj;
    }
    return obj;
  }


  /// <summary>
  /// 删除整个UI层级
  /// </summary>
  protected override void OnResetInstance()
  {
    // Does nothing if the UI was never built. Otherwise it clears all Lua callback collections
    // too, so a rebuilt UI starts with none pending.
    if (MainRoot == null)
    {
      return;
    }
    // DestroyImmediate removes the hierarchy at once rather than at the end of the frame.
    DestroyImmediate(MainRoot);
    MainRoot = null;
    uiFormAnimation = null;
    screenAlert = null;
    nodeDic.Clear();

    luaExecuteInvokeList.Clear();
    luaRepeatInvokeList.Clear();
    luaRepeatInvokeFunctionDic.Clear();
    luaRepeatInvokeFunctionDeleteList.Clear();

    if (UILoadingManager.instance != null)
    {
      UILoadingManager.instance.luaFunc = null;
      UILoadingManager.instance = null;
    }


  }

  /// <summary>
  /// 初始化uGUI层级
  /// </summary>
  public void InitUGUI()
  {
    if (MainRoot != null)
    {
      return;
    }
    // Runs only while MainRoot is null, so repeated calls are no-ops until OnResetInstance clears
    // it.
    MainRoot = ResourceManager.Instance.loadGameObject("UIPrefab/UIRoot/UGUI_MainRoot");
    MainRoot.name = "UGUI_MainRoot";
    uiFormAnimation = MainRoot.GetComponent<UIFormAnimation>();
    MainRoot.transform.parent = gameObject.transform;
    Transform loadingTransform = CommonUtil.myFindChild(MainRoot.transform, "Loading", true);
    // If a Loading child is found, its "root" child is deactivated.
    if (null != loadingTransform)
    {
      CommonUtil.myFindChild(loadingTransform, "root", true).gameObject.SetActive(false);
    }
    foreach (var node in nodeConfig)
    {
      GameObject nodeGo = CommonUtil.TransFindChildByPath(MainRoot, node.Value);
      int intValue = (int)node.Key;
      nodeDic[intValue] = nodeGo;
    }
    GameObject cameraGo = GetUINode(UINodeEnum.UICamera);
    // If no camera node exists, screenAlert stays null and EnableScreenAlert does nothing.
    if( cameraGo != null)
    {
      screenAlert = cameraGo.GetComponent<ScreenAlert>();
    }
    InitAkGameObject();
  }

  private void InitAkGameObject()
  {
    // Needs the camera node to exist; a null node would throw on GetComponent. The AkGameObj
    // component is added only when it is absent.
    var uiCamera = GetUINode(UINodeEnum.UICamera);
    var akGameObj = uiCamera.GetComponent<AkGameObj>();
    if( akGameObj == null)
    {
      akGameObj = uiCamera.AddComponent<AkGameObj>();
    }
    akGameObj.isEnvironmentAware = false;
    UIAkGameObject = uiCamera;
  }

  #endregion

  private void UpdateAndroidBackHandle()
  {
    // GetKeyDown is true only on the frame the key goes down; on Android, Unity reports the back
    // button as Escape.
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      //所有平台都按照此逻辑
      TSingleton<LuaManager>.Instance.CallFunction("Event.Brocast", "UI_BACK_PRESS");
    }
  }

  public void EnableScreenAlert(bool enable)
  {
    // Ignored until InitUGUI has found a ScreenAlert on the camera node.
    if( screenAlert != null )
    {
      screenAlert.enabled = enable;
    }
  }
}
