/*
 * Exposes UI helpers to Lua through one lazily created shared instance: creating windows from
 * resource paths, finding children by name or path, binding LuaFunction callbacks to button,
 * toggle, scroll and input events, setting sprites and materials, and starting tween and
 * float-item animations. Most methods hand the real work to ResourceManager, CommonUtil, uGUI_Init
 * or other singletons, so those must exist before these are called. Timed and repeating Lua
 * callbacks are packed into ArrayLists or LuaRepeatInvokeFunction records and passed to uGUI_Init,
 * which owns their scheduling. Created windows are named from the last path segment plus an id and
 * reparented under a RectTransform parent with their local layout kept.
 */
using System;
using System.Collections;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public sealed class uGUI_LuaManager
{

    /// <summary>
    /// The shared instance, created on the first GetInstance call; the public constructor still
    /// allows separate instances.
    /// </summary>
    private static uGUI_LuaManager manager;

    public uGUI_LuaManager()
    {

    }

    public static uGUI_LuaManager GetInstance()
    {
        if (manager == null)
        {
            manager = new uGUI_LuaManager();
        }

        return manager;
    }

    /// <summary>
    /// 创建界面， 成功因该返回一个界面gameObject 失败null
    /// </summary>
    public GameObject createWindow(GameObject parentObj, String WindowName, String id)
    {
        // Returns null without loading anything when the parent or the window path is null, or
        // when the parent has no RectTransform; only the first two cases log an error.
        GameObject uiObj = null;
        if (null == parentObj)
        {
            Debugger.LogError("call createWindowWithRectTransformParent with null parentObj");
            return uiObj;
        }

        if (null == WindowName)
        {
            Debugger.LogError("call createWindowWithRectTransformParent with null WindowName");
            return uiObj;
        }

        if (null == (parentObj.transform as RectTransform))
        {
            return uiObj;
        }

        // Takes the text after the last '/': with no slash LastIndexOf gives -1 and Substring(0)
        // keeps the whole path, so "UI/Bag/BagWindow" with id "3" is named "BagWindow_3".
        int index = WindowName.LastIndexOf('/');
        string objname = WindowName.Substring(index + 1);

        uiObj = ResourceManager.Instance.loadGameObject(WindowName);

        uiObj.SetActive(true);

        uiObj.name = string.Format("{0}_{1}", objname, id);

        // Reparents with worldPositionStays false, so the prefab's local anchors and offsets are
        // kept relative to the new parent.
        SetRectTransformParent(uiObj, parentObj);


        return uiObj;
    }


    public void CreateWindowAsync(GameObject parentObj, String WindowName, String id, LuaFunction completeCallBack)
    {
        // Each early exit still calls completeCallBack with no arguments, so the Lua caller gets a
        // reply even when nothing is created.
        if (null == parentObj)
        {
            Debugger.LogError("call createWindowWithRectTransformParent with null parentObj");
            completeCallBack.Call();
            return;
        }

        if (null == WindowName)
        {
            Debugger.LogError("call createWindowWithRectTransformParent with null WindowName");
            completeCallBack.Call();
            return;
        }

        if (null == (parentObj.transform as RectTransform))
        {
            completeCallBack.Call();
            return;
        }

        int index = WindowName.LastIndexOf('/');
        string objname = WindowName.Substring(index + 1);

        // 异步创建
        ResourceManager.Instance.InstantiateGameObjectAsync(WindowName, (go) =>
        {
            // The loaded object may be null; it is only set up when present, but completeCallBack
            // receives go in both cases.
            if (go != null)
            {
                go.SetActive(true);

                go.name = string.Format("{0}_{1}", objname, id);

                SetRectTransformParent(go, parentObj);
            }

            completeCallBack.Call(go);
        }, false);
    }

    /// <summary>
    /// Unity's GameObject.Find only returns active objects and accepts a name or a '/' separated
    /// path.
    /// </summary>
    public GameObject findObject(string objName)
    {
        return GameObject.Find(objName);
    }

    /// <summary>
    /// Inactive children are skipped unless includeInactive is true.
    /// </summary>
    public Transform findChild(Transform root, String name, bool includeInactive = false)
    {
        return CommonUtil.myFindChild(root, name, includeInactive);
    }
    /// <summary>
    /// Unlike the Transform overload, this one searches inactive children too.
    /// </summary>
    public Transform findChild(GameObject gameObject, string name)
    {
        Transform root = gameObject.transform;
        bool includeInactive = true;
        return CommonUtil.myFindChild(root, name, includeInactive);
    }

    /// <summary>
    /// 获取root的所有子集对象
    /// </summary>
    /// <param name="root">跟root为parent的对象集合</param>
    /// <param name="includeInactive">是否包含未激活的对象</param>
    public ArrayList findChilds(Transform root, bool includeInactive)
    {
        // Keeps only entries whose parent is root itself, so deeper descendants in the returned
        // array are dropped; the list holds GameObjects, not Transforms.
        Transform[] result = CommonUtil.myFindChilds(root, includeInactive);
        ArrayList rsList = new ArrayList();
        for (int i = 0; i < result.Length; ++i)
        {

            if (result[i].transform.parent == root.transform)
            {
                rsList.Add(result[i].gameObject);

            }
        }
        return rsList;
    }

    /// <summary>
    /// 根据路径查找指定的孩子节点
    /// </summary>
    public GameObject findChildByPath(GameObject root, string path)
    {
        // Unity's bool conversion also treats a destroyed object as missing.
        if (!root)
        {
            return null;
        }

        // Only active objects are searched, and the array includes root itself.
        Transform[] trans = root.transform.GetComponentsInChildren<Transform>(false);
        Transform tran = null;

        // Matches first on the last path segment, so "Panel/Btn" looks for objects named "Btn";
        // with a leading slash only, as in "/A", lastSlash is 0 and the whole string is kept.
        int lastSlash = path.LastIndexOf("/");
        string name = path.Substring(lastSlash > 0 ? lastSlash + 1 : 0);

        for (int i = 0; i < trans.Length; ++i)
        {
            tran = trans[i];
            if (tran.name == name)
            {
                string curPath = name;
                // Walks up to the scene root, not just to root, so for Btn under Panel under
                // Canvas curPath becomes "Canvas/Panel/Btn"; path must be that full chain, not a
                // path relative to root.
                for (Transform ancestor = tran; ancestor.parent; ancestor = ancestor.parent)
                {
                    curPath = ancestor.parent.name + "/" + curPath;

                }
                // The first match in GetComponentsInChildren order wins when names repeat.
                if (curPath == path)
                {
                    return tran.gameObject;
                }
            }
        }

        return null;
    }

    public GameObject TransFindChildByPath(GameObject pObject, string path)
    {
        return CommonUtil.TransFindChildByPath(pObject, path);
    }

    /// <summary>
    /// lua代码的回调
    /// </summary>
    public void luaToCSharpUIButtonClick(GameObject pObject, String path, LuaFunction func)
    {
        // A child that is not found yields null, which the GameObject overload ignores.
        GameObject tempObj = TransFindChildByPath(pObject, path);
        luaToCSharpUIButtonClick(tempObj, func);
    }

    public void SetRectTransformParent(GameObject child, GameObject parent)
    {
        // Adding a RectTransform replaces the plain Transform in Unity; either way the child keeps
        // its local position, rotation and scale under the new parent.
        RectTransform childRect = child.GetComponent<RectTransform>();
        if (childRect != null)
        {
            childRect.SetParent(parent.transform, false);
        }
        else
        {
            child.AddComponent<RectTransform>();
            child.GetComponent<RectTransform>().SetParent(parent.transform, false);
        }

    }

    /// <summary>
    /// Builds a new ButtonClickedEvent without attaching it to anything; returns null for a null
    /// obj, a missing Toggle or Button, or any other name.
    /// </summary>
    public Button.ButtonClickedEvent CreateClickWrap(string name, GameObject obj, LuaFunction func)
    {
        if (obj == null)
            return null;

        switch (name)
        {
            case "Toggle":

                Toggle toggle = obj.GetComponent<Toggle>();
                if (toggle == null)
                    return null;

                Toggle.ToggleEvent origin = toggle.onValueChanged;
                Button.ButtonClickedEvent be = new Button.ButtonClickedEvent();
                // Invoking the wrapper sets the toggle on, which raises its own onValueChanged
                // only if it was off, then calls func.
                be.AddListener(() =>
                {
                    toggle.isOn = true;
                    func.Call();
                });

                return be;

            case "Button":

                Button button = obj.GetComponent<Button>();
                if (button == null)
                    return null;

                Button.ButtonClickedEvent origin_btn = button.onClick;
                Button.ButtonClickedEvent be_btn = new Button.ButtonClickedEvent();
                // origin_btn refers to the button's live onClick event, so listeners added to it
                // later also run before func.
                be_btn.AddListener(() =>
                {
                    origin_btn.Invoke();
                    func.Call();
                });

                return be_btn;

            default:
                break;
        }

        return null;
    }

    /// <summary>
    /// Replaces the button's runtime onClick listeners with one that passes obj to func;
    /// Inspector-set listeners are not removed by RemoveAllListeners.
    /// </summary>
    public void luaToCSharpUIButtonClick(GameObject obj, LuaFunction func)
    {
        if (null == obj)
        {
            return;
        }

        Button btn = obj.GetComponent<Button>();

        if (null == btn)
        {
            return;
        }

        Button.ButtonClickedEvent be = btn.onClick;

        if (null != be)
        {
            be.RemoveAllListeners();

            be.AddListener(delegate ()
            {
                func.Call(new object[] { obj });

            });
        }
        ButtonSound bs = obj.GetComponent<ButtonSound>();
        if (bs != null)
        {
            bs.AddPlaySoundEvent();
        }
    }

    /// <summary>
    /// Same replace-all binding for ScrollRect.onValueChanged; the scroll position is dropped and
    /// func receives only obj.
    /// </summary>
    public void luaToCSharpeScrollRectEvent(GameObject obj, LuaFunction func)
    {
        ScrollRect scroll = obj.GetComponent<ScrollRect>();
        var be = scroll.onValueChanged;
        if (null != be)
        {
            be.RemoveAllListeners();
            be.AddListener(delegate (Vector2 p)
            {
                func.Call(new object[] { obj });
            });
        }
    }
    /// <summary>
    /// Does nothing when no child named childName is found.
    /// </summary>
    public void luaToCSharpUIButtonClick(Transform rootTrans, string childName, LuaFunction func, bool includeInactive)
    {
        Transform buttonTrans = findChild(rootTrans, childName, includeInactive);
        if (null != buttonTrans)
        {
            luaToCSharpUIButtonClick(buttonTrans.gameObject, func);
        }
    }

    /// <summary>
    /// Uses findChild's default, so inactive children are not found.
    /// </summary>
    public void luaToCSharpUIButtonClick(Transform rootTrans, string childName, LuaFunction func)
    {
        Transform buttonTrans = findChild(rootTrans, childName);
        if (null != buttonTrans)
        {
            luaToCSharpUIButtonClick(buttonTrans.gameObject, func);
        }
    }

    /// <summary>
    /// uGUI_Init receives the values in the order obj, UIName, func; any null argument logs and
    /// skips the call.
    /// </summary>
    public void luaToUnityUIEventDelegate(GameObject obj, string UIName, LuaFunction func)
    {
        ArrayList zipParams = new ArrayList();

        if (obj != null && UIName != null && func != null)
        {
            zipParams.Add(obj);
            zipParams.Add(UIName);
            zipParams.Add(func);

            uGUI_Init.GetInstance().luaToUnityUIEventDelegate(zipParams);

        }
        else
        {
            Debugger.Log("事件委托失败");
        }


    }

    public void Debug(string str)
    {
        Debugger.Log(str);
    }

    /// <summary>
    /// 考虑到其他UI层烦人命名问题，暂时不加入到unity_init里。
    /// </summary>
    [NoToLua]
    public GameObject createTempWindowWithParent(GameObject parentObj, string WindowName)
    {

        // Assigning transform.parent keeps the world position, unlike SetRectTransformParent; the
        // name gets no id suffix.
        Transform parentTrans = parentObj.transform;

        //创建实例化对象 名字 并初始化实例化对象
        GameObject go = ResourceManager.Instance.loadGameObject(WindowName);
        go.transform.parent = parentTrans;
        go.tag = "UIRoot";
        string[] strs = WindowName.Split('/');
        go.name = strs[strs.Length - 1];

        // canvas的摄像机不是camera.main，而是UICam
        Canvas c = go.GetComponentInChildren<Canvas>();
        if (null != c)
        {
            // The camera is searched for from the root of the parent's hierarchy.
            Camera cam = parentTrans.root.GetComponentInChildren<Camera>();
            if (null != cam)
            {
                c.worldCamera = cam;
            }

        }

        // Toggling off then on reruns OnDisable and OnEnable after the parent, tag and camera are
        // set.
        go.SetActive(false);
        go.SetActive(true);

        return go;
    }





    /// <summary>
    /// uGUI_Init reads the list by position: luafunc first, then calltime.
    /// </summary>
    public void DelegateLuaFunctionToUnityInvoke(LuaFunction luafunc, float calltime)
    {
        ArrayList paramsList = new ArrayList();
        paramsList.Add(luafunc);
        paramsList.Add(calltime);
        uGUI_Init.GetInstance().DelegateLuaFunctionToUnityInvoke(paramsList);
    }

    /// <summary>
    /// Same layout as above with luaName as the third entry.
    /// </summary>
    public void DelegateLuaFunctionToUnityInvokeName(LuaFunction luafunc, float calltime, string luaName)
    {
        ArrayList paramsList = new ArrayList();
        paramsList.Add(luafunc);
        paramsList.Add(calltime);
        paramsList.Add(luaName);
        uGUI_Init.GetInstance().DelegateLuaFunctionToUnityInvokeName(paramsList);
    }

    /// <summary>
    /// Entries are luafuc then luaName.
    /// </summary>
    public void RemoveDelegateLuaFunctionToUnityInovke(LuaFunction luafuc, string luaName)
    {
        ArrayList paramsList = new ArrayList();
        paramsList.Add(luafuc);
        paramsList.Add(luaName);
        uGUI_Init.GetInstance().RemoveDelegateLuaFunctionToUnityInovke(paramsList);
    }



    public void AddLuaFunctionRepeateInvoke(LuaFunction luafunc)
    {
        uGUI_Init.GetInstance().AddLuaFunctionRepeateInvoke(luafunc);
    }

    /// <summary>
    /// Reads the Camera component from uGUI_Init's uGUI_Camera object.
    /// </summary>
    public Camera getUICamera()
    {
        return uGUI_Init.GetInstance().uGUI_Camera.GetComponent<Camera>();
    }

    /// <summary>
    /// Returns early if either path is empty; otherwise a pooled UI_ObtainConsume object is placed
    /// under MainUIRootChild, left inactive, initialised and queued with
    /// UIAnimationPlayQueueManager.
    /// </summary>
    public void CreateFlyAni(string imgPath, string bgPath, string nameText, string numText, Color txtColor, LuaFunction moveOverCallBack)
    {
        if (string.IsNullOrEmpty(imgPath) || string.IsNullOrEmpty(bgPath)) return;
        var Obj = Syvelio.ResourcePoolManager.Instance.GetObjectFromPool("UIPrefab/CommonUI/UI_ObtainConsume");
        Obj.GetComponent<RectTransform>().SetParent(uGUI_Init.GetInstance().MainUIRootChild.transform, false);
        Obj.SetActive(false);
        var it = Obj.GetComponent<ObtainConsume>();
        it.InitFly(imgPath, bgPath, nameText, numText, txtColor, moveOverCallBack);
        Syvelio.Common.TSingleton<UIAnimationPlayQueueManager>.Instance.PushobtainConsumeAnimation(it);
    }
    /// <summary>
    /// 该动作是定点移动 
    /// </summary>
    /// <param name="go">移动物体</param>
    /// <param name="speed">移动速度</param>
    /// <param name="delay">移动位移</param>
    public void CreateUnLockAni(GameObject go, float speed, float delay)
    {
        //不垂直于z轴的任何物体，都不受正交相机的伸缩影响。
        go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, 0);

        Vector2 from;

        RectTransform rt = go.GetComponent<RectTransform>();

        // to is the final anchored position; the object first jumps to from, the screen centre
        // converted into the parent's local space.
        Vector3 to = rt.anchoredPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rt.parent as RectTransform, new Vector2(Screen.width / 2, Screen.height / 2), getUICamera(), out from);
        // Converts that local point into anchored coordinates: if localPosition is (10,0) and
        // anchoredPosition (0,0), from moves left by 10.
        from -= (Vector2)rt.localPosition - rt.anchoredPosition;

        // Scales from 0.2 to 1.6 over 0.4 with ease-out-back before the move starts.
        uTweenScale sm = uTweenScale.Begin(go, Vector3.one * .2f, Vector3.one * 1.6f, .4f, 0);
        sm.method = EaseType.easeOutBack;

        // A fresh UnityEvent replaces any earlier onFinished, so only the listener below runs.
        sm.onFinished = new UnityEngine.Events.UnityEvent();

        rt.anchoredPosition = from;

        // After the scale ends, scale is reset to 1 and a position tween from centre to to is
        // started with the given speed and delay.
        sm.onFinished.AddListener(() =>
        {
            go.transform.localScale = Vector3.one;
            uTweenPosition.Begin(go, from, to, speed, delay).method = EaseType.easeInCubic;
        });
    }

    //动画带队，我认为是一个队列 执行该功能，然后playija
    public void PlayUIAnimationQueue()
    {
        uGUI_Init.GetInstance().PlayUIAnimationQueue();
    }

    /// <summary>
    /// 为input 添加事件
    /// </summary>
    public void luaToCSharpInputFieldValueChangeDelegate(GameObject obj, LuaFunction func)
    {
        // Listeners are added without clearing earlier ones, so binding twice runs func twice per
        // change.
        obj.GetComponent<InputField>().onValueChanged.AddListener((value) =>
        {
            func.Call(value);
        });
    }

    /// <summary>
    /// 强制更新Canvas
    /// </summary>
    public void ForceUpdateCanvases()
    {
        // Only forces a canvas update when no layout rebuild is already under way.
        if (!CanvasUpdateRegistry.IsRebuildingLayout())
            Canvas.ForceUpdateCanvases();
    }

    /// <summary>
    /// 为图片指派材质
    /// </summary>
    [NoToLua]
    public void SetSpriteMaterial(UnityEngine.UI.Image img, string spritePath)
    {
        // A null image or empty path leaves the current material unchanged.
        if (null == img || string.IsNullOrEmpty(spritePath))
        {
            return;
        }

        var materialObj = ResourceManager.Instance.LoadMaterial(spritePath);
        img.material = materialObj;
    }

    /// <summary>
    /// 动态指派图片
    /// </summary>
    public void SetSprite(GameObject obj, String spritePath)
    {
        if (null == obj)
        {
            return;
        }
        Image img = obj.GetComponent<Image>();
        if (null == img)
        {
            return;
        }
        // The as cast yields null when the loaded asset is not a Sprite, which clears the image.
        img.sprite = ResourceManager.Instance.LoadSprite(spritePath) as Sprite;
    }

    public void SetSprite(UnityEngine.UI.Image img, String spritePath)
    {
        if (null == img)
        {
            return;
        }
        img.sprite = ResourceManager.Instance.LoadSprite(spritePath) as Sprite;
    }
    /// <summary>
    /// 为sprite指派
    /// </summary>
    public void SetSpriteRenderer(GameObject obj, string spritePath)
    {
        SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
        if (null == sr)
        {
            return;
        }
        sr.sprite = ResourceManager.Instance.LoadSprite(spritePath) as Sprite;

    }

    public void SetSpriteRenderer(SpriteRenderer sr, string spritePath)
    {
        if (null == sr)
        {
            return;
        }
        sr.sprite = ResourceManager.Instance.LoadSprite(spritePath) as Sprite;

    }

    /// <summary>
    /// 重复调用方法
    /// 
    /// 代理的方法必须返回void，且参数必须为空
    /// 
    /// </summary>
    public bool AddRepeatFunction(string key, float interval, LuaFunction luaFunc, int expectInvokeCount = -1)
    {
        // Rejects an empty key, null function or non-positive interval with false; countDown
        // starts equal to interval and invokeCount at 0.
        if (string.IsNullOrEmpty(key) || luaFunc == null || interval <= 0)
        {
            return false;
        }

        var item = new uGUI_Init.LuaRepeatInvokeFunction()
        {
            key = key,
            luaFunc = luaFunc,
            interval = interval,
            countDown = interval,
            expectInvokeCount = expectInvokeCount,
            invokeCount = 0
        };
        uGUI_Init.GetInstance().AddRepeatFunction(item);
        return true;
    }

    /// <summary>
    /// uGUI_Init removes the repeating call registered under this key.
    /// </summary>
    public void RemoveRepeatFunction(string key)
    {
        uGUI_Init.GetInstance().RemoveRepeatFunction(key);
    }

    public void SetGameObjectSize(GameObject obj, float width, float height)
    {
        // SetSizeWithCurrentAnchors sets the rect's real size whatever the anchors, by adjusting
        // sizeDelta.
        RectTransform rect = obj.GetComponent<RectTransform>();
        //单独设置其宽度
        rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        //单独设置其高度
        rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
    }
    public void SetUIPop(int pPopType, GameObject pFormObj)
    {
        // 1 plays the pop-in, 2 the pop-back; other values do nothing.
        switch (pPopType)
        {
            case 1:
                Syvelio.Common.TSingletonMono<uGUI_Init>.Instance.PlayUIPopIn(pFormObj);
                break;
            case 2:
                Syvelio.Common.TSingletonMono<uGUI_Init>.Instance.PlayUIPopBack(pFormObj);
                break;
            default: break;
        }
    }

    public void AddButtonEffect(GameObject go)
    {
        // A gButtonScale is added only once; objects tagged IgnoreEffect or whose lowercased name
        // contains "mask" or "mainwindow" are skipped.
        var gBtnScale = go.GetComponent<gButtonScale>();
        if (null == gBtnScale)
        {
            if (go.tag.Equals("IgnoreEffect")) return;
            if (go.name.ToLower().Contains("mask") || go.name.ToLower().Contains("mainwindow")) return;
            var button = go.GetComponent<Button>();

            if (button.targetGraphic == null) return;
            var rect = go.GetComponent<RectTransform>();
            // sizeDelta is relative to the anchors, so a button stretched to fill its parent with
            // sizeDelta (0,0) gets no effect.
            Single width = Mathf.Abs(rect.sizeDelta.x);
            Single height = Mathf.Abs(rect.sizeDelta.y);
            if (width == 0 || height == 0) return;
            gBtnScale = go.AddComponent<gButtonScale>();
            gBtnScale.duration = 0.03f;
            // The rest scale is the current local scale and the pressed scale is 1.3 on each axis.
            gBtnScale.enter = gBtnScale.transform.localScale;
            gBtnScale.down = new Vector3(1.3f, 1.3f, 1.3f);
        }
    }

    /// <summary>
    /// 设置Animator enable
    /// </summary>
    public void SetAnimatorEnable(GameObject go, bool able)
    {
        // Sets the enabled flag of the object's Animator.
        var animator = go.GetComponent<UnityEngine.Animator>();
        animator.enabled = able;
    }

    /// <summary>
    /// 设置Animation enable
    /// </summary>
    public void SetAnimationEnable(GameObject go, bool able)
    {
        var animation = go.GetComponent<UnityEngine.Animation>();
        animation.enabled = able;
    }


    /// <summary>
    /// 设置MessageLinkText文字
    /// </summary>
    public void SetMessageLinkText(GameObject go, string val)
    {
        var messageLinkText = go.GetComponent<MessageLinkText>();
        messageLinkText.text = val;
    }
    /// <summary>
    /// 浮窗动画初始化
    /// </summary>
    public void InitFloatItemGroup(string id, int startPosType, GameObject uiNode, LuaFunction callBack)
    {
        // The int is cast straight to StartPosType; uiNode's world position goes to screen space
        // through the UI camera, then into local coordinates of the MainUIRootTopLayer node.
        Syvelio.UI.UIFloat.UIFloatItemManager.StartPosType type = (Syvelio.UI.UIFloat.UIFloatItemManager.StartPosType)startPosType;
        Camera cam = Syvelio.Common.TSingletonMono<uGUI_Init>.Instance.uGUI_Camera.GetComponent<Camera>();
        var rootNode = Syvelio.Common.TSingletonMono<uGUI_Init>.Instance.GetUINode(uGUI_Init.UINodeEnum.MainUIRootTopLayer);
        var screenpos = RectTransformUtility.WorldToScreenPoint(cam, uiNode.transform.position);
        Vector2 localpos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rootNode.transform as RectTransform, screenpos, cam, out localpos);
        Syvelio.Common.TSingleton<Syvelio.UI.UIFloat.UIFloatItemManager>.Instance.InitFloatItemGroup(id, type, localpos, (groupID) =>
        {
            // The Lua callback is optional and receives the group id.
            if (callBack != null)
            {
                callBack.Call(groupID);
            }
        });
    }

    /// <summary>
    /// 浮窗动画初始化
    /// </summary>
    public void InitFloatItemGroup(string id, int startPosType, GameObject uiNode, LuaFunction callBack, LuaFunction completeCallBack)
    {
        // Same position conversion as the other overload, with an added completion callback.
        Syvelio.UI.UIFloat.UIFloatItemManager.StartPosType type = (Syvelio.UI.UIFloat.UIFloatItemManager.StartPosType)startPosType;
        Camera cam = Syvelio.Common.TSingletonMono<uGUI_Init>.Instance.uGUI_Camera.GetComponent<Camera>();
        var rootNode = Syvelio.Common.TSingletonMono<uGUI_Init>.Instance.GetUINode(uGUI_Init.UINodeEnum.MainUIRootTopLayer);
        var screenpos = RectTransformUtility.WorldToScreenPoint(cam, uiNode.transform.position);
        Vector2 localpos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rootNode.transform as RectTransform, screenpos, cam, out localpos);
        Syvelio.Common.TSingleton<Syvelio.UI.UIFloat.UIFloatItemManager>.Instance.InitFloatItemGroup(id, type, localpos, (groupID) =>
        {
            if (callBack != null)
            {
                callBack.Call(groupID);
            }
        }, (groupID) =>
        {
            // The completion callback is optional and also receives the group id.
            if (completeCallBack != null)
            {
                completeCallBack.Call(groupID);
            }
        });
    }

    /// <summary>
    /// 为Item添加浮窗ui
    /// </summary>
    public void AddFloatItem(string id, GameObject uiObj)
    {
        Syvelio.Common.TSingleton<Syvelio.UI.UIFloat.UIFloatItemManager>.Instance.AddFloatItem(id, uiObj);
    }

    /// <summary>
    /// 为图片Item添加浮窗ui
    /// </summary>
    public void AddItemFloatItem(string id, string iconPath)
    {
        // Each call loads a new FloatItem instance, sets its iconImg child's sprite and registers
        // it under id.
        GameObject uiObj = ResourceManager.Instance.loadGameObject("Prefabs/Home/FloatItem/FloatItem");
        Transform imgTrans = uiObj.transform.FindChild("iconImg");
        SetSprite(imgTrans.gameObject, iconPath);
        Syvelio.Common.TSingleton<Syvelio.UI.UIFloat.UIFloatItemManager>.Instance.AddFloatItem(id, uiObj);
    }

    /// <summary>
    /// 播放浮动动画
    /// </summary>
    public void LaunchFloatItem(string id)
    {
        // Plays the float animation registered under id.
        Syvelio.Common.TSingleton<Syvelio.UI.UIFloat.UIFloatItemManager>.Instance.Launch(id);
    }


    /// <summary>
    /// 发送消息到Lua
    /// </summary>
    public void SendMessageToLua(string msgId, params object[] args)
    {
        // Calls the Lua function named "SendMessgageToLua", spelled as written, with msgId and
        // args.
        LuaManager.getInstance().CallFunction("SendMessgageToLua", msgId, args);
    }

    /// <summary>
    /// 开启协程等待条件满足
    /// </summary>
    public void StartCoroutineWaitUntil(Func<bool> conditionFunc, Action excuteFunc)
    {
        // The coroutine runs on the Root singleton, and excuteFunc runs once conditionFunc returns
        // true.
        Syvelio.Common.TSingletonMono<Syvelio.GameState.Root>.Instance.StartCoroutineWaitUntil(conditionFunc, excuteFunc);
    }
}
