/*
 * Snaps a horizontal ScrollRect whose content has a GridLayoutGroup onto one selectable cell at a
 * time. Init skips templateItemNum leading children plus the start and end padding children, and
 * it fills _childrenPos with one content x target per selectable cell, one cell width plus spacing
 * apart. Drags and the MoveToNext methods set startPos and endPos, FindTargetPos turns them into a
 * cell and fires onCenter and the Lua callback, and Update eases the content there. Init must run
 * before any drag or move call, because those read grid and _container.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class UICenterOnChild : MonoBehaviour, IEndDragHandler, IDragHandler, IBeginDragHandler
{

    public delegate void OnCenterHandler(GameObject centerChild);
    public event OnCenterHandler onCenter;

    public bool isShowLastChild = false;

    //控制移动速度
    public float centerSpeed = 12.0f;

    //当滑动的距离大于该值时才会认为用户想看下一个，否则回弹
    public float sensitiveFactor = 0.02f;

    //UI组件
    private ScrollRect _scrollView;
    private Transform _container;

    //用于记录是否居中以及用于移动需要靠近的目标位置
    private float _targetPos = 0;
    private bool _centering = false;

    private GameObject choosePageImg;
    private GridLayoutGroup grid;

    //根据子节点坐标确定拖拽终点位置
    private float startPos = 0.0f;
    private float endPos = 0.0f;
    private float firstPos = 0.0f;

    private List<float> _childrenPos = new List<float>();

    private System.Action onChangeFuncAction;

    //当前稳定位置的物体,在不进行拖动的时候为其自身
    private GameObject curStableObject;

    //上一个稳定位置的物体
    private GameObject lastStableObject;

    //用来计算其余物体间的坐标
    private int templateItemNum;

    //拿当前物体做为基准进行的偏移值，向左偏移用负数，向右偏移用正数
    private int calculateItemCenterPosStartNum;
    private int calculateItemCenterPosEndNum;

    /// <summary>
    /// Clear runs first, so a repeated Init rebuilds _childrenPos instead of appending to it. With
    /// 3 templates, no padding, 6 children, a 200 cell and 20 spacing, the targets are 0, -220 and
    /// -440.
    /// </summary>
    public void Init(LuaInterface.LuaFunction func,int templateItemNum, GameObject choosePageImg,int calculateItemCenterPosStartNum,int calculateItemCenterPosEndNum)
    {
        //每次一定要做的！！！！！！
        Clear();

        this.templateItemNum = templateItemNum;
        this.calculateItemCenterPosStartNum = calculateItemCenterPosStartNum;
        this.calculateItemCenterPosEndNum = calculateItemCenterPosEndNum;

        _scrollView = GetComponent<ScrollRect>();
        if (_scrollView == null)
        {
            Debug.LogError("CenterOnChild: No ScrollRect");
            return;
        }
        _container = _scrollView.content;
        grid = _container.GetComponent<GridLayoutGroup>();
        if (grid == null)
        {
            Debug.LogError("CenterOnChild: No GridLayoutGroup on the ScrollRect's content");
            return;
        }
        //设定为强制不需要拖动即可居中
        _scrollView.movementType = ScrollRect.MovementType.Unrestricted;  //设置与原有状态不同让他强制居中

        // With no child past the templates, Init stops here, so _childrenPos stays empty and
        // FindTargetPos just returns startPos.
        if(_container.childCount - templateItemNum <= 0)
        {
            return;
        }

        //第一个节点的起始坐标是0，之后的依次增加，根据ChildNodes数量计算偏移值
        float initPosLocalPosX = 0.0f;

		//减一是因为，第一个节点的起始坐标是初始值
        _childrenPos.Add(initPosLocalPosX);
        firstPos = initPosLocalPosX;
        for (int i = 0; i < _container.childCount - templateItemNum - 1 - calculateItemCenterPosStartNum - calculateItemCenterPosEndNum; ++i)
        {
            initPosLocalPosX -= (grid.cellSize.x + grid.spacing.x);
            _childrenPos.Add(initPosLocalPosX);
        }

        //默认都至少有一个page页，切页遗留点枚举检查
        this.choosePageImg = choosePageImg;
        // When every non-template child is padding, nothing is selectable, so curStableObject
        // stays null and the page marker is hidden.
        if (_container.childCount == (templateItemNum + calculateItemCenterPosStartNum + calculateItemCenterPosEndNum ))
        {
            curStableObject = null;
            //遗留page隐藏
            if (choosePageImg != null)
                choosePageImg.SetActive(false);
        }
        else
        {
            // This picks the first selectable child, matching the index FindTargetPos uses.
            curStableObject = _container.GetChild(templateItemNum + calculateItemCenterPosStartNum).gameObject;
            //遗留page显示
            if (choosePageImg != null)
                choosePageImg.SetActive(true);
        }
        
        //强制触发第一次更新curStableObject时的回调函数
        InitChangeSelectFunc(func);

        //强制触发第一次跳转（在最后一页）
        if(isShowLastChild)
            MoveToNextRightItem();
    }

    /// <summary>
    /// The action calls func only when curStableObject differs from lastStableObject, which
    /// FindTargetPos saves just before it chooses, so snapping back to the same cell stays silent.
    /// On this first call lastStableObject is still null from Clear, so func fires whenever a
    /// stable object exists. With exactly one child after the templates, func is called directly.
    /// </summary>
    private void InitChangeSelectFunc(LuaInterface.LuaFunction func)
    {
        onChangeFuncAction = () => {
            if (curStableObject == lastStableObject)
            {
                return;
            }
            if (_container.childCount > templateItemNum + calculateItemCenterPosStartNum + calculateItemCenterPosEndNum)
            {
                func.Call(curStableObject);
            }
        };

        //第一次强制调用,现在到不到子物体
        if ((bool)curStableObject && (_container.childCount == templateItemNum + 1))
        {
            func.Call(curStableObject);
        }
        else
        {
            onChangeFuncAction();
        }
        
    }

    /// <summary>
    /// Lerp with t = centerSpeed × deltaTime covers a fixed share of the remaining gap each frame,
    /// about 12 × 0.016 ≈ 0.19, so the content eases in and stops within 0.01 of the target.
    /// </summary>
    void Update()
    {
        if (_centering)
        {
            Vector3 posTemp = _container.localPosition;
            posTemp.x = Mathf.Lerp(_container.localPosition.x, _targetPos, centerSpeed * Time.deltaTime);
            _container.localPosition = posTemp;
            if (Mathf.Abs(_container.localPosition.x - _targetPos) < 0.01f)
            {
                _centering = false;
            }
        }
    }
	//x->负方向移动到下一个标记物
	public void MoveToNextLeftItem()
	{
		startPos = _container.localPosition.x;
		_centering = true;
		// A fake drag of one cell, which is past the threshold, so it steps one cell.
		endPos = _container.localPosition.x + grid.cellSize.x + grid.spacing.x;
		_targetPos = FindTargetPos();
	}
	//x->正方向移动到下一个标记物
	public void MoveToNextRightItem()
    {
        startPos = _container.localPosition.x;
        _centering = true;
        // A negative one-cell delta makes FindTargetPos take the next index, wrapping from the
        // last cell to the first.
        endPos = _container.localPosition.x - grid.cellSize.x - grid.spacing.x;
        _targetPos = FindTargetPos();
    }

    #region 拖拽相关

    //开始拖拽
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Kept until OnEndDrag so FindTargetPos can find the starting cell and measure the whole
        // drag.
        startPos = _container.localPosition.x;
    }
    //结束拖拽
    public void OnEndDrag(PointerEventData eventData)
    {
        _centering = true;
        endPos = _container.localPosition.x;
        _targetPos = FindTargetPos();
    }
    //拖拽的时候
    public void OnDrag(PointerEventData eventData)
    {
        // Stops a running snap so Update does not pull against the finger.
        _centering = false;
    }
    #endregion

    /// <summary>
    /// Takes the cell nearest startPos, then moves one cell if the drag went further than
    /// sensitiveFactor of a step. A negative delta goes to the next index and a positive one to the
    /// previous, both wrapping at the ends. With targets 0, -220, -440 and a factor of 0.02, a drag
    /// from -10 to -30 has |delta| 20 &gt; 4.4, so index 0 becomes 1 and -220 is returned.
    /// </summary>
    private float FindTargetPos()
    {
        if (_childrenPos.Count <= 0)
        {
            return startPos;
        }

        int tempIndex = 0;
        float tempFloat = 0.0f;

        float absDis = float.PositiveInfinity;

        //拖拽的距离
        float draggedDis = 0.0f;
        float delta = endPos - startPos;

        lastStableObject = curStableObject;

        // Out-of-range factors become 0.5, so changing cell then needs a drag of more than half a
        // step.
        if (sensitiveFactor >= 0.999 || sensitiveFactor <= 0.001)
        {
            //不在有效范围
            sensitiveFactor = 0.5f;
        }
        draggedDis = sensitiveFactor * (grid.cellSize.x + grid.spacing.x);
        int counterGar = _childrenPos.Count;
        for (int i = 0; i < counterGar; i++)
        {
            float temp = _childrenPos[i];
            if (Mathf.Abs(temp - startPos) < absDis)
            {
                absDis = Mathf.Abs(temp - startPos);
                tempIndex = i;
            }
        }
        if (draggedDis < Mathf.Abs(delta))
        {
            if (delta < 0)
            {
                tempIndex = tempIndex + 1;
                if (tempIndex >= counterGar)
                {
                    tempIndex = 0;
                }
            }
            else
            {
                tempIndex = tempIndex - 1;
                if (tempIndex < 0)
                {
                    tempIndex = counterGar - 1;
                }
            }
        }
        tempFloat = _childrenPos[tempIndex];
        // Adding the templates and the start padding maps _childrenPos index 0 to the first
        // selectable child, the same one Init selects.
        GameObject curNode = _container.GetChild(tempIndex + templateItemNum + calculateItemCenterPosStartNum).gameObject;

        //触发更新curStableObject的回调函数
        curStableObject = curNode;

        if (onCenter != null)
        {
            onCenter(curNode);
        }

        // Puts the marker at sibling index tempIndex + 1 within its parent; for example, cell 2
        // puts it at index 3.
        if (choosePageImg != null)
        {
            //为了底部的显示效果正常
            choosePageImg.transform.SetSiblingIndex(tempIndex + 1);
        }
        //最后一张图显示在左半部分，加个判断，空出右区块，增加画面美观度
        if (tempIndex == (counterGar - 1))
        {
            // Read by the next Init, which then steps one cell right once setup is done.
            isShowLastChild = true;
        }
        else
        {
            isShowLastChild = false;
        }

        if (onChangeFuncAction != null)
        {
            onChangeFuncAction();
        }
        return tempFloat;
    }


    /// <summary>
    /// Resets all the state Init fills, so a repeated Init starts empty; the content position is
    /// left untouched.
    /// </summary>
    private void Clear()
    {
        _scrollView = null;
        _container = null;
        _childrenPos.Clear();
        _targetPos = 0;
        _centering = false;
        choosePageImg = null;
        grid = null;
        startPos = 0.0f;
        endPos = 0.0f;
        firstPos = 0.0f;
        onChangeFuncAction = null;
        curStableObject = null;
        lastStableObject = null;
        templateItemNum = 0;
        calculateItemCenterPosStartNum = 0; ;
        calculateItemCenterPosEndNum = 0;
    }
}
