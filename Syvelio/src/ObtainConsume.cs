/*
 * Drives a reusable UI item that shows an image, a background, a name and a count, then plays its
 * Animator clip. InitFly must run before Play. When floatAnimationFinish is called, it runs the
 * Lua callback and hands the object back to ResourcePoolManager.
 */
using Syvelio;
using LuaInterface;
using UnityEngine;

public class ObtainConsume : MonoBehaviour
{
    public GameObject ConsumeImg;
    public GameObject ImgBg;

    public UnityEngine.UI.Text ConsumeNumText;
    public UnityEngine.UI.Text NameText;
    public float moveSpeed = 1f; // 飞行的速度
    private float stayTime = 1f; // 停留时间

    private bool isStart = false;
    public Vector3 targetPoint; // 目标坐标
    public Vector3 startPosition; // 起始坐标

    // 动画走完的回调
    private LuaFunction moveOverCallBack;

    public void InitFly(string consumeImgPath, string bgPath, string nameText, string numText, Color txColor, LuaFunction moveOverCallBack)
    {
        uGUI_LuaManager.GetInstance().SetSprite(ConsumeImg, consumeImgPath);
        uGUI_LuaManager.GetInstance().SetSprite(ImgBg, bgPath);
        NameText.text = nameText;
        ConsumeNumText.text = numText;
        NameText.color = txColor;
        this.moveOverCallBack = moveOverCallBack;
        // isStart is reset on every InitFly, because a pooled instance is reused across flights.
        isStart = false;
    }

    public void Play()
    {
        GetComponent<Animator>().Play("Ani", -1, float.NegativeInfinity);
    }
    
    public void floatAnimationFinish()
    {
        if (this.moveOverCallBack != null)
        {
            this.moveOverCallBack.Call();
            // Cleared after the call, so a callback runs at most once for each InitFly.
            this.moveOverCallBack = null;
        }
        ResourcePoolManager.Instance.ReturnObjectToPool(gameObject);
    }

}
