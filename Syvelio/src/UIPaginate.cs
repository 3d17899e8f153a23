/*
 * Runs a carousel of three reused page objects, keyed Prev, Current and Next, that changes the
 * page index through horizontal drags. The stable flag switches between two modes. While it is
 * false, drag gestures shift all three pages together, and an Ended gesture that passes the bounds
 * checks may rotate the roles and sets stable. While it is true, Update eases the pages into their
 * slots; once they settle, it reports a page change and clears stable so drags are read again.
 * Init or InitLua sets the page count and callbacks, and AddPage must register all three roles
 * before Update moves anything.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using LuaInterface;

public class UIPaginate : MonoBehaviour
{
    public DragRecognizer dragRecognizer;
    public Vector2 center;
    public Vector2 pageUnit;
    public bool stable;

    /// <summary>
    /// oldPage holds the page last reported through the callbacks; Update compares it with
    /// currentPage so they fire only on an actual change.
    /// </summary>
    private int oldPage;
    public int currentPage;

    public int totalPage=10;
    private Action<string, UIPageEnum> updatePageAction;
    private Action<int> pageChangeAction;

    public class PageData
    {
        public string key;
        public RectTransform page;

        private ScrollRect cacheRect;

        /// <summary>
        /// The ScrollRect is looked up lazily and cached, since SetScrollRectVerticalEnable touches
        /// every page's ScrollRect during drags.
        /// </summary>
        public ScrollRect CacheRect
        {
            get
            {
                if (cacheRect== null)
                {
                    cacheRect = page.GetComponent<ScrollRect>();
                }
                return cacheRect;
            }
        }
    }

    public Dictionary<UIPageEnum,PageData> pageDic=new Dictionary<UIPageEnum, PageData>();

    /// <summary>
    /// 平滑时间
    /// </summary>
    public float smoothTime = 0.03f;

    /// <summary>
    /// 平滑阈值
    /// </summary>
    public float smoothThreshold = 0.1f;

    void Start()
    {
        if (dragRecognizer == null)
        {
            Debug.LogError("No DragRecognizer Detected.");
            return;
        }
        dragRecognizer.OnGesture += DragRecognizer_OnGesture;
        // Forces a layout pass so the rect width read next is current; one page width becomes the
        // horizontal spacing between slots.
        Canvas.ForceUpdateCanvases();
        Rect rect = ((RectTransform)transform).rect;
        center = new Vector2(0, 0);
        pageUnit =new Vector2(rect.width,0);
        // Starting as true lets Update snap the pages into place and enable vertical scrolling
        // before the first drag is accepted.
        stable = true;
    }

    void DragRecognizer_OnGesture(DragGesture gesture)
    {
        if (!stable)
        {
            Move(gesture);   
        }
    }

    void Update()
    {
        // All three roles must be registered, since each is indexed below.
        if (stable && pageDic.Values.Count>=3)
        {
            Vector2 tarPoint = -pageUnit + center;
            // Velocity restarts at zero on every call, so no speed carries over from one frame to
            // the next.
            Vector2 v2 = Vector2.zero;
            Vector2 ap = Vector2.SmoothDamp(pageDic[UIPageEnum.Prev].page.anchoredPosition, tarPoint, ref v2, smoothTime,
                float.PositiveInfinity, Time.deltaTime);
            pageDic[UIPageEnum.Prev].page.anchoredPosition = ap;

            Vector2 tarPoint1 = center;
            Vector2 v3 = Vector2.zero;
            Vector2 ap1 = Vector2.SmoothDamp(pageDic[UIPageEnum.Current].page.anchoredPosition, tarPoint1, ref v3, smoothTime,
                float.PositiveInfinity, Time.deltaTime);
            pageDic[UIPageEnum.Current].page.anchoredPosition = ap1;


            Vector2 tarPoint2 = pageUnit + center;
            Vector2 v4 = Vector2.zero;
            Vector2 ap2 = Vector2.SmoothDamp(pageDic[UIPageEnum.Next].page.anchoredPosition, tarPoint2, ref v4, smoothTime,
                float.PositiveInfinity, Time.deltaTime);
            pageDic[UIPageEnum.Next].page.anchoredPosition = ap2;

            // The threshold is compared with squared distance, so 0.1 means about 0.32 units for
            // each page.
            if ((pageDic[UIPageEnum.Prev].page.anchoredPosition - tarPoint).sqrMagnitude<smoothThreshold)
            {
                if ((pageDic[UIPageEnum.Current].page.anchoredPosition- tarPoint1).sqrMagnitude < smoothThreshold)
                {
                    if ((pageDic[UIPageEnum.Next].page.anchoredPosition - tarPoint2).sqrMagnitude < smoothThreshold)
                    {
                        // Reactivates the side page that Move hid when it rotated the roles.
                        pageDic[UIPageEnum.Prev].page.gameObject.SetActive(true);
                        pageDic[UIPageEnum.Next].page.gameObject.SetActive(true);
                        if (oldPage!=currentPage)
                        {
                            oldPage = currentPage;
                            if (pageChangeAction!=null)
                            {
                                pageChangeAction(oldPage);
                            }
                            if (updatePageAction!=null)
                            {
                                updatePageAction(pageDic[UIPageEnum.Prev].key, UIPageEnum.Prev);
                                updatePageAction(pageDic[UIPageEnum.Current].key, UIPageEnum.Current);
                                updatePageAction(pageDic[UIPageEnum.Next].key, UIPageEnum.Next);
                            }
                        }
                        // Settling ends the snap mode: vertical scrolling returns and Move handles
                        // gestures again.
                        SetScrollRectVerticalEnable(true);
                        stable = false;
                    }
                }
            }
        }
    }

    void SetScrollRectVerticalEnable(bool yn)
    {
        foreach (var item in pageDic)
        {
            item.Value.CacheRect.vertical = yn;
        }
    }

    private void Move(DragGesture gesture)
    {
        Vector2 v2 = gesture.TotalMove;
        // While this holds, the pages do not follow the gesture; vertical scrolling is only
        // switched off so that it cannot compete with the horizontal swipe.
        if (gesture.IsDraging && !gesture.DisEnable)
        {
            SetScrollRectVerticalEnable(false);
            return;
        }
        v2.y = 0;
        // A rightward drag leads to the previous page, so it is refused on page 0; a leftward drag
        // is refused on the last page, totalPage-1.
        if (v2.x > 0 && currentPage < 1)
        {
            return;
        }
        if (v2.x < 0 && currentPage >= totalPage-1)
        {
            return;
        }
        // Limits the offset to one page width; e.g. with a width of 720, a drag of 900 is treated
        // as 720.
        if (v2.x > pageUnit.x)
        {
            v2.x = pageUnit.x;
        }
        else if (v2.x < -pageUnit.x)
        {
            v2.x = -pageUnit.x;
        }

        pageDic[UIPageEnum.Prev].page.anchoredPosition = -pageUnit + center + v2;
        pageDic[UIPageEnum.Current].page.anchoredPosition = center + v2;
        pageDic[UIPageEnum.Next].page.anchoredPosition = pageUnit + center + v2;
        if (gesture.Phase == ContinuousGesturePhase.Ended)
        {
            // A release past one third of the width turns the page. With a width of 720, a drag of
            // 300 to the right passes 240 and moves to currentPage-1, while a drag of 200 springs
            // back.
            if (Mathf.Abs(v2.x) > pageUnit.x / 3)
            {
                if (v2.x > pageUnit.x / 3)
                {
                    // Rotates the roles right: the old Prev becomes Current, the old Current
                    // becomes Next, and the old Next object is reused as the new Prev, moved to
                    // first sibling and hidden until Update settles.
                    string temp = pageDic[UIPageEnum.Next].key;
                    RectTransform r = pageDic[UIPageEnum.Next].page;
                    pageDic[UIPageEnum.Next].key = pageDic[UIPageEnum.Current].key;
                    pageDic[UIPageEnum.Next].page = pageDic[UIPageEnum.Current].page;
                    pageDic[UIPageEnum.Current].key = pageDic[UIPageEnum.Prev].key;
                    pageDic[UIPageEnum.Current].page = pageDic[UIPageEnum.Prev].page;
                    pageDic[UIPageEnum.Prev].key = temp;
                    pageDic[UIPageEnum.Prev].page = r;
                    pageDic[UIPageEnum.Prev].page.SetAsFirstSibling();
                    pageDic[UIPageEnum.Prev].page.gameObject.SetActive(false);
                    currentPage--;
                }
                else
                {
                    // Mirror rotation for a leftward release: the old Prev object becomes the new
                    // Next and currentPage rises.
                    string temp = pageDic[UIPageEnum.Prev].key;
                    RectTransform r = pageDic[UIPageEnum.Prev].page;
                    pageDic[UIPageEnum.Prev].key = pageDic[UIPageEnum.Current].key;
                    pageDic[UIPageEnum.Prev].page = pageDic[UIPageEnum.Current].page;
                    pageDic[UIPageEnum.Current].key = pageDic[UIPageEnum.Next].key;
                    pageDic[UIPageEnum.Current].page = pageDic[UIPageEnum.Next].page;
                    pageDic[UIPageEnum.Next].key = temp;
                    pageDic[UIPageEnum.Next].page = r;
                    pageDic[UIPageEnum.Next].page.SetAsFirstSibling();
                    pageDic[UIPageEnum.Next].page.gameObject.SetActive(false);
                    currentPage++;
                }
            }
            // Set even when no page turned, so Update animates the pages back to their slots.
            stable = true;
        }
    }

    public void Init(int totalPage,int currentPage,Action<string, UIPageEnum> updatePageAction, Action<int> pageChangeAction)
    {
        this.totalPage = totalPage;
        this.currentPage = currentPage;
        this.updatePageAction = updatePageAction;
        this.pageChangeAction = pageChangeAction;
    }

    public void InitLua(int totalPage, int currentPage, LuaFunction updatePageAction, LuaFunction pageChangeAction)
    {
        this.totalPage = totalPage;
        this.currentPage = currentPage;
        if (updatePageAction != null)
        {
            // Wraps the Lua functions in delegates; a null argument keeps whichever delegate was
            // already set.
            this.updatePageAction = ((key,pageType) =>
            {
                updatePageAction.Call(key, pageType);
            });
        }
        if (pageChangeAction!=null)
        {
            this.pageChangeAction = ((page) =>
            {
                pageChangeAction.Call(page);
            } );
        }
    }

    public void AddPage(UIPageEnum pageType,string key, GameObject page)
    {
        if (page==null||!(page.transform is RectTransform))
        {
            Debug.LogError("Page "+key+" is not a UI widget.");
            return;
        }
        // Replaces any page already stored under the same role.
        pageDic[pageType] = new PageData {key = key, page = page.transform as RectTransform};
    }

}
