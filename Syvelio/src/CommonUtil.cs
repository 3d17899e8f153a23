/*
 * Static helpers shared by game code and Lua: they find child transforms, parent and instantiate
 * objects, and hide objects by moving them far away. They also test whether a screen point hits a
 * raycast target, convert points between two cameras, hash a file stream to MD5 hex and read
 * dictionaries with defaults. Only checkUIOp keeps state between calls: a cached PointerEventData
 * and a reused hit list. getTableInLua needs LuaManager's Lua state to exist first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using LuaInterface;

// 公用工具类
public class CommonUtil
{
    /// <summary>在root的子对象中查找指定名称的子对象</summary>
    public static Transform myFindChild(Transform root, string name,bool includeinactive = false)
    {
        // GetComponentsInChildren includes root itself and walks the hierarchy depth-first, so the
        // root can match, and with duplicate names the first in that order wins; inactive children
        // are skipped unless includeinactive is true.
        Transform[] components = root.GetComponentsInChildren<Transform>(includeinactive);
        Transform t = null;
        for (int i = 0; i < components.Length; i++)
        {
            t = components[i];
            if (t.name == name)
                return t;
        }
        return null;
    }

    public static Transform[] myFindChilds(Transform root,bool includeInactive)
    {
        return root.GetComponentsInChildren<Transform>(includeInactive);
    }


    public static GameObject TransFindChildByPath(GameObject pObject, string path)
    {
        Transform child = null;
        // Find treats path as slash-separated names relative to pObject, such as "Panel/Button"; a
        // name without a slash only matches a direct child.
        child = pObject.transform.Find(path);
        if (child != null)
            return child.gameObject;
        return null;
    }

    /// <summary>获取RectTransform中心位置坐标</summary>
    public static Vector3 getRectCenterPosition(RectTransform rt)
    {
        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        var corners = new Vector3[4];
        rt.GetWorldCorners(corners);
        
        // The component-wise min and max of the four world corners bound the rect even when it is
        // rotated or flipped; corners (0,0,0), (0,50,0), (100,50,0) and (100,0,0) give a center of
        // (50,25,0).
        for (int j = 0; j < 4; j++) {
            Vector3 cur = corners[j];
            min = Vector3.Min(cur, min);
            max = Vector3.Max(cur, max);
        }
        
        return (min + max) / 2;
    }

    /// <summary>通过名字找到相应的表，例如：UIRes</summary>
    public static LuaTable getTableInLua(string tableName)
    {
        // GetTable reads from LuaManager's Lua state, so LuaManager.InitLua must have run first.
        return LuaManager.getInstance().GetTable(tableName);
    }

    /// <summary>添加子物体</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = CommonUtil.Instantiate(prefab) as GameObject;

        if (go != null && parent != null)
        {
            Transform t = go.transform;
            // Setting parent keeps the world position, so localPosition is reset afterwards to put
            // the clone at the parent's origin; rotation and scale stay as instantiated, unlike
            // resetToParent.
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>添加子元素</summary>
    public static GameObject AddChild(GameObject prefab)
    {
        // The prefab must already have a parent, and the clone becomes its sibling.
        return AddChild(prefab.transform.parent.gameObject, prefab);
    }

    /// <summary>子元素设置</summary>
    public static void resetToParent(GameObject go, GameObject parent)
    {
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            // Rotation and scale are reset too, so go takes the parent's frame exactly; nothing
            // happens when either argument is null.
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
    }


    /// <summary>
    /// Reused by every checkUIOp call, so repeated touches don't allocate a new list or event data.
    /// </summary>
    private static List<RaycastResult> objectsHit = new List<RaycastResult>();
    private static PointerEventData cursorEventData = null;
    /// <summary>判断是否点在Ugui上</summary>
    public static bool checkUIOp(Vector3 touchPosition)
    {
        // Created lazily from EventSystem.current on the first call, so an EventSystem must exist
        // by then.
        if (cursorEventData == null)
            cursorEventData = new PointerEventData(EventSystem.current);

        cursorEventData.position = touchPosition;
        objectsHit.Clear();

        // 使用EventSystem射线来检测
        EventSystem.current.RaycastAll(cursorEventData, objectsHit);

        // A hit from any raycaster registered with the current EventSystem counts, not only UGUI
        // graphics.
        if (objectsHit.Count > 0) {
            return true;    //点到了Ugui，不操作
        }

        return false;
    }

    public static Vector3 correctZero(Vector3 vct)
    {
        // Components closer to zero than this snap to 0: (0.00005, 1, -0.00002) becomes (0, 1, 0).
        // vct is a struct copy, so the caller only sees the returned value.
        float error = 0.0001f;
        if (Mathf.Abs(vct.x) < error)
            vct.x = 0;
        if (Mathf.Abs(vct.y) < error)
            vct.y = 0;
        if (Mathf.Abs(vct.z) < error)
            vct.z = 0;

        return vct;
    }

    /// <summary>替代UnityEngine.Object.Instantiate方法</summary>
    public static UnityEngine.Object Instantiate(UnityEngine.Object orig)
    {
        return UnityEngine.Object.Instantiate(orig);
    }

    /// <summary>替代UnityEngine.Object.Destroy方法</summary>
    public static void Destroy(UnityEngine.Object obj)
    {
        UnityEngine.Object.Destroy(obj);
    }

    public static void SetActive(GameObject target, bool bShow)
    {
        target.SetActive(bShow);
    }

    public static void HideGameObject(Transform target)
    {
        // The object is moved in world space instead of being deactivated, so its components keep
        // running.
        if (target != null)
            target.position = FAKE_POS;
    }

    public static bool IsActive(GameObject target)
    {
        return target.activeSelf;
    }

    public static void SetHidePostion(Transform target)
    {
        // RectTransforms are moved through anchoredPosition3D, which is relative to their anchors;
        // other transforms use localPosition.
        RectTransform rt = target.GetComponent<RectTransform>();
        if(rt == null)
        {
            target.localPosition = HIDE_POS;
        }
        else
        {
            rt.anchoredPosition3D = HIDE_POS;
        }
    }

    public static Vector3 convFromO2OCamPos(Camera srcCam, Camera destCam, Vector3 pos, float scale = 1)
    {
        Vector3 screenPos = srcCam.WorldToScreenPoint(pos);
        // With z = 1, ScreenToWorldPoint gives a point one unit in front of destCam.
        screenPos.z = 1;

        Vector3 ret = destCam.ScreenToWorldPoint(screenPos);
        // The result is flattened to z = 0, shifted by -1000 on x and y, then divided by scale; a
        // scale of 0 gives infinite or NaN components.
        ret.z = 0;
        ret.x -= 1000;
        ret.y -= 1000;
        ret /= scale;

        return ret;
    }

    /// <summary>
    /// 获得文件的md5值（建议：使用缓存好的md5值会比较好）
    /// </summary>
    public static String md5file(FileStream fs)
    {
        try
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            // ComputeHash reads from the stream's current position to its end, so bytes before
            // that position are not hashed.
            byte[] hash = md5.ComputeHash(fs);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // "x2" writes each byte as two lowercase hex digits, so a 16-byte MD5 becomes a
                // 32-character string.
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }
        catch (System.Exception e)
        {
            // Only the message of the original exception is carried into the new one.
            throw new System.Exception("md5file() fail, error:" + e.Message);
        }
    }

    public static string GetPlatformName()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return "Android";
            case RuntimePlatform.IPhonePlayer:
                return "iOS";
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                return "Windows";
            case RuntimePlatform.WindowsWebPlayer:
            case RuntimePlatform.OSXWebPlayer:
                return "WebPlayer";
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXEditor:
                return "OSX";
            // Platforms not listed, such as Linux, yield null.
            default:
                return null;
        }
    }
    public static string getCachePath()
    {
        return Application.persistentDataPath;
    }

    public static void UnloadUnusedAssets()
    {
        Resources.UnloadUnusedAssets();
    }

    public static string GetStringValue(Dictionary<string, object> dic, string key, string defaultValue = "")
    {
        if (dic == null)
            return defaultValue;

        // A null key is not guarded: ContainsKey throws for it, outside the try.
        if (!dic.ContainsKey(key))
            return defaultValue;

        try
        {
            // The catch covers a stored null value, whose ToString throws, and returns
            // defaultValue instead.
            return dic[key].ToString();
        }
        catch
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Same lookup rules as GetStringValue, but a stored null is returned as it is rather than
    /// replaced by defaultValue.
    /// </summary>
    public static V GetValue<T, V>(Dictionary<T, V> dic, T key, V defaultValue = default(V))
    {
        if (dic == null)
            return defaultValue;

        if (!dic.ContainsKey(key))
            return defaultValue;

        try
        {
            return dic[key];
        }
        catch
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// HideGameObject applies this as a world position.
    /// </summary>
    public static readonly UnityEngine.Vector3 FAKE_POS = new UnityEngine.Vector3(-1000, 0, -1000);
    /// <summary>
    /// SetHidePostion applies this as a local or anchored position.
    /// </summary>
    public static readonly UnityEngine.Vector3 HIDE_POS = new UnityEngine.Vector3(0, -100000, 0);
}
