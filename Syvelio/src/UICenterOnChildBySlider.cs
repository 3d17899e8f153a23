/*
 * Snaps a horizontal ScrollRect with GridLayoutGroup content to the selectable cell nearest where
 * a drag ends, and each frame it rescales and lifts every selectable cell's children by their
 * distance from the scroll point. Init caches the cell targets, each cell's children and a
 * viewport offset, then snaps once through DragForFirstOpen. Drags, SetCenterItemByIndex and
 * DragForFirstOpen feed endPos into FindTargetPos, which picks the cell, tints it white and raises
 * onCenter and a one-based Lua callback. Update eases the content there, pulling faster while it
 * is dragged past either end.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class UICenterOnChildBySlider : MonoBehaviour, IEndDragHandler, IDragHandler, IBeginDragHandler
{

    public delegate void OnCenterHandler(GameObject centerChild);
    public event OnCenterHandler onCenter;
    
    //控制移动速度
    public float centerSpeed = 5.0f;

    ////控制移动速度
    public float edgeCenterSpeed = 30.0f;

    public float sensitiveFactor = 0.02f;

    //UI组件
    private ScrollRect _scrollView;
    private Transform _container;

    //用于记录是否居中以及用于移动需要靠近的目标位置
    private float _targetPos = 0;
    private bool _centering = false;
    /// <summary>
    /// Set by OnDrag while the content lies beyond the first or last cell; Update then pulls at
    /// edgeCenterSpeed instead of centerSpeed.
    /// </summary>
    private bool _Edgecentering = false;

    private GridLayoutGroup grid;
   
    //根据子节点坐标确定拖拽终点位置
    private float startPos = 0.0f;
    private float endPos = 0.0f;

    private List<float> _childrenPos = new List<float>();

    private System.Action onChangeFuncAction;

    //当前稳定位置的物体,在不进行拖动的时候为其自身
    private GameObject curStableObject;

    //上一个稳定位置的物体
    private GameObject lastStableObject;

    /// <summary>
    /// Index into _childrenPos of the chosen cell, or -1 when none is selectable; the Lua callback
    /// fires when this index changes.
    /// </summary>
    private int curStableObjectIndex;
    private int lastStableObjectIndex;

    //用来计算其余物体间的坐标
    private int templateItemNum;

    //所有物体之和除去模板物体的长度
    private float contentMaxLength = 0.0f;

    //拿当前物体做为基准进行的偏移值，向左偏移用负数，向右偏移用正数
    private int calculateItemCenterPosStartNum;
    private int calculateItemCenterPosEndNum;

    public float maxScale = 1;
    public float scaleChangeFactor = 5;

    //设定子物体上下位置的阈值；设定Y轴的移动的方程系数
    public float minYMovePos = -50f;
    public float yMoveFactor = 1000;
    public float yMovePowIndex = 2;

    //判断用更新函数
    private bool _updateContentItems = false;


    //为了方程计算，下标为x的物体当前位置应为：contentItemTransList[x][0].parent
    List<List<Transform>> contentItemTransList = new List<List<Transform>>();
    /// <summary>
    /// The viewport width left over beside one cell, halved: (800 − 200) / 2 = 300.
    /// UpdateContentItems adds it to the scroll amount.
    /// </summary>
    private float firstItemOffsetToViewportLeft = 0;

    void Start()
    { 
      
    }



    public void Init(LuaInterface.LuaFunction func, int templateItemNum, int calculateItemCenterPosStartNum, int calculateItemCenterPosEndNum)
    {
        //每次一定要做的！！！！！！
        Clear();

        this.templateItemNum = templateItemNum;
        this.calculateItemCenterPosStartNum = calculateItemCenterPosStartNum;
        this.calculateItemCenterPosEndNum = calculateItemCenterPosEndNum;

        _centering = false;
        _Edgecentering = false;
        _updateContentItems = true;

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


        // Forces pending layout so that the viewport width read below is current.
        Canvas.ForceUpdateCanvases();
        Transform viewport = this.transform.FindChild("Viewport");
        RectTransform viewportRect = viewport.GetComponent<RectTransform>();
        firstItemOffsetToViewportLeft = (viewportRect.rect.width - grid.cellSize.x) / 2f;


        //第一个节点的起始坐标是0，之后的依次增加，根据ChildNodes数量计算偏移值

        float initPosLocalPosX = 0.0f;
		// The first selectable cell sits after the start padding cells, so its target lies that
		// many steps left of 0. With a step of 220 and one padding cell, the targets are -220,
		// -440, -660 and so on.
		initPosLocalPosX -= (grid.cellSize.x + grid.spacing.x) * calculateItemCenterPosStartNum;
		// Added only when selectable cells exist; otherwise the loop below also runs zero times,
		// and _childrenPos stays empty.
		if (_container.childCount > templateItemNum + calculateItemCenterPosStartNum + calculateItemCenterPosEndNum)
		{
			_childrenPos.Add(initPosLocalPosX);
		}
        //减一是因为，第一个节点的起始坐标是初始值
        for (int i = 0; i < _container.childCount - templateItemNum - 1 - calculateItemCenterPosStartNum- calculateItemCenterPosEndNum; ++i)
        {
            initPosLocalPosX -= (grid.cellSize.x + grid.spacing.x);
            _childrenPos.Add(initPosLocalPosX);
        }

        // The total width of the selectable cells, e.g. 3 × 220 = 660, used to scale distances in
        // UpdateContentItems.
        contentMaxLength = (_container.childCount - templateItemNum - calculateItemCenterPosStartNum- calculateItemCenterPosEndNum) * (grid.cellSize.x + grid.spacing.x);

        // Only selectable children are cached, in order, so list index i matches _childrenPos
        // index i.
        for (int i = templateItemNum + calculateItemCenterPosStartNum; i < _container.childCount - calculateItemCenterPosEndNum; i++)
        {
            Transform tran = _container.GetChild(i);
            List<Transform> tranList = new List<Transform>();
            for (int j = 0; j < tran.childCount; j++)
            {
                Transform contentItemTrans = tran.GetChild(j);
                tranList.Add(contentItemTrans);
            }

            contentItemTransList.Add(tranList);
        }


      
        if (_container.childCount == templateItemNum + calculateItemCenterPosStartNum + calculateItemCenterPosEndNum)
        {
            curStableObject = null;
            curStableObjectIndex = -1;

        }
        else
        {
            //对应左起第一个是第几个物体
            curStableObject = _container.GetChild(templateItemNum+ calculateItemCenterPosStartNum).gameObject;
            curStableObjectIndex = 0;
        }

      
        //强制触发第一次更新curStableObject时的回调函数
        InitChangeSelectFunc(func);

        //触发第一次拖动
        DragForFirstOpen();


    }

    /// <summary>
    /// func receives curStableObjectIndex + 1. Nothing is called here; the first call comes through
    /// FindTargetPos in DragForFirstOpen. Because FindTargetPos first copies the current index (0
    /// after Init when cells exist) into lastStableObjectIndex, a first snap to index 0 does not
    /// call func.
    /// </summary>
    private void InitChangeSelectFunc(LuaInterface.LuaFunction func)
    {
        onChangeFuncAction = () => {
            if (curStableObjectIndex == lastStableObjectIndex)
            {
                return;
            }
            if (_container.childCount > templateItemNum + calculateItemCenterPosStartNum + calculateItemCenterPosEndNum)
            {
				func.Call(curStableObjectIndex+1);
            }
        };
    }

    /// <summary>
    /// Both eases share _targetPos. Lerp covers about 5 × 0.016 = 0.08 of the gap per frame for a
    /// snap and 30 × 0.016 = 0.48 at the edges, stopping within 0.01. Items are reshaped every
    /// frame once Init sets the flag.
    /// </summary>
    void Update()
    {
        if (_centering)
        {
            Vector3 posTempEdge = _container.localPosition;
            posTempEdge.x = Mathf.Lerp(_container.localPosition.x, _targetPos, centerSpeed * Time.deltaTime);
            _container.localPosition = posTempEdge;
            if (Mathf.Abs(_container.localPosition.x - _targetPos) < 0.01f)
            {
                _centering = false;
            }

        }

        if (_Edgecentering)
        {
            Vector3 posTempEdge = _container.localPosition;
            posTempEdge.x = Mathf.Lerp(_container.localPosition.x, _targetPos, edgeCenterSpeed * Time.deltaTime);
            _container.localPosition = posTempEdge;

            if (Mathf.Abs(_container.localPosition.x - _targetPos) < 0.01f)
            {
                _Edgecentering = false;
            }
        }

        if (_updateContentItems)
        {
            UpdateContentItems();
        }
    }

    /// <summary>
    /// Takes a zero-based index and ignores indexes that are out of range or already current.
    /// endPos becomes that cell's own target, so the nearest-cell search returns exactly it; index
    /// 2 gives -660.
    /// </summary>
    public void SetCenterItemByIndex(int index)
    {
        if (index < 0 || index >= _childrenPos.Count)
        {
            return;
        }
        if (index == curStableObjectIndex)
        {
            return;
        }

        startPos = _container.localPosition.x;
        endPos = _childrenPos[index];
        _targetPos = FindTargetPos();
        _centering = true;

    }

    /// <summary>
    /// Each cell's degree is the gap between pos_X and the cell's |x|, divided by contentMaxLength.
    /// Its children scale to maxScale − scaleChangeFactor × degree and sit at y = minYMovePos +
    /// yMoveFactor × degree^yMovePowIndex. With 10 cells (length 2200), a gap of 220 gives degree
    /// 0.1, scale 0.5 and y = −50 + 1000 × 0.01 = −40.
    /// </summary>
    private void UpdateContentItems()
    {
        float pos_X = Mathf.Abs(_container.localPosition.x) + firstItemOffsetToViewportLeft; //over 正数表示已经移动出去的部分.

        for (int i = 0; i < contentItemTransList.Count; i++)
        {
            var itemTransList = contentItemTransList[i];
            Transform parentTrans = itemTransList[0].parent;

            // Every cell except the current one is grayed each frame. The current one is whitened
            // in FindTargetPos, so the tint follows the chosen cell, not the live scroll.
            if (curStableObject.transform != parentTrans)
            {
                parentTrans.GetChild(0).GetComponent<Image>().color = Color.gray;
            }

            for (int j = 0; j < itemTransList.Count; j++)
            {
                Transform itemTrans = itemTransList[j];

                float itemDegree = Mathf.Abs(pos_X - Mathf.Abs(parentTrans.localPosition.x)) / contentMaxLength;

                float currentScale = maxScale - scaleChangeFactor * itemDegree;
                itemTrans.localScale = new Vector3(currentScale, currentScale, 0);

                float yPos = minYMovePos + yMoveFactor * Mathf.Pow(itemDegree,yMovePowIndex);

                itemTrans.localPosition = new Vector3(itemTrans.localPosition.x, yPos, 0);

    
            }
        }
    }

    /// <summary>
    /// A 0.1 leftward fake drag makes FindTargetPos pick the cell nearest the current content x, so
    /// the content snaps there on open.
    /// </summary>
    private void DragForFirstOpen()
    {
        startPos = _container.localPosition.x;
        endPos = _container.localPosition.x - 0.1f;
        _targetPos = FindTargetPos();
        _centering = true;
    }

    //开始拖拽
    public void OnBeginDrag(PointerEventData eventData)
    {
        startPos = _container.localPosition.x;
        // Stops the edge pull while the finger holds the content; OnDrag turns it back on if the
        // content is still outside.
        _Edgecentering = false;

    }
    //结束拖拽
    public void OnEndDrag(PointerEventData eventData)
    {
        // The cell nearest the release point wins, however fast the drag was.
        endPos = _container.localPosition.x;
        _targetPos = FindTargetPos();
        _centering = true;
        _Edgecentering = false;
    }
    //拖拽的时候
    public void OnDrag(PointerEventData eventData)
    {
        if (_childrenPos.Count == 0)
        {
            return;
        }
        // Targets fall from left to right, so an x below the last target means the content is past
        // the last cell, and the pull aims there. An x above the first target is the mirror case.
        if (_container.localPosition.x < (_childrenPos[_childrenPos.Count - 1]))
        {
            _targetPos = _childrenPos[_childrenPos.Count - 1];
            _centering = false;
            _Edgecentering = true;
        }
        else if (_container.localPosition.x > _childrenPos[0])
        {
            _targetPos = _childrenPos[0];
            _centering = false;
            _Edgecentering = true;
        }
        else
        {
            // Inside the range the target follows the content and both eases are off, so only the
            // finger moves it.
            _targetPos = _container.localPosition.x;
            _centering = false;
            _Edgecentering = false;
        }



    }
    /// <summary>
    /// Unlike UICenterOnChild, this picks the cell nearest endPos. sensitiveFactor is only kept in
    /// range and does not affect the choice. With no cells, it keeps the current position.
    /// </summary>
    private float FindTargetPos()
    {
        if (_childrenPos.Count == 0)
        {
            return _container.localPosition.x;
        }
        int tempIndex = 0;
        float tempFloat = 0.0f;

        float absDis = float.PositiveInfinity;

        float delta = endPos - startPos;

        lastStableObject = curStableObject;
        lastStableObjectIndex = curStableObjectIndex;

        if (sensitiveFactor >= 0.999 || sensitiveFactor <= 0.001)
        {
            //不在有效范围
            sensitiveFactor = 0.5f;
        }

        int counterGar = _childrenPos.Count;
        // With targets -220, -440, -660 and an endPos of -500, the distances are 280, 60 and 160,
        // so index 1 and -440 are chosen. A tie keeps the lower index.
        for (int i = 0; i < counterGar; i++)
        {
            float temp = _childrenPos[i];
            if (Mathf.Abs(temp - endPos) < absDis)
            {
                absDis = Mathf.Abs(temp - endPos);
                tempIndex = i;
            }
        }


        tempFloat = _childrenPos[tempIndex];

        GameObject curNode = _container.GetChild(tempIndex + templateItemNum + calculateItemCenterPosStartNum).gameObject;

        //触发更新curStableObject的回调函数
        curStableObjectIndex = tempIndex;
        curStableObject = curNode;

        // Only the new cell is whitened here; UpdateContentItems grays the old one on the next
        // frame.
        curStableObject.transform.GetChild(0).GetComponent<Image>().color = Color.white;

        if (onCenter != null)
        {
            onCenter(curNode);
        }

        if (onChangeFuncAction != null)
        {
            onChangeFuncAction();
        }
        return tempFloat;
    }


    /// <summary>
    /// Empties both caches and stops the per-frame reshaping until Init runs again; the content
    /// position is left as it is.
    /// </summary>
    private void Clear()
    {
        _scrollView = null;
        _container = null;
        _childrenPos.Clear();
        _targetPos = 0;
        _centering = false;
        _Edgecentering = false;
        grid = null;
        startPos = 0.0f;
        endPos = 0.0f;
        curStableObject = null;
        lastStableObject = null;
        curStableObjectIndex = 0;
        lastStableObjectIndex = 0;
        templateItemNum = 0;
        contentItemTransList.Clear();
        contentMaxLength = 0;
        calculateItemCenterPosStartNum = 0; ;
        calculateItemCenterPosEndNum = 0;
        onChangeFuncAction = null;
        _updateContentItems = false;
        firstItemOffsetToViewportLeft = 0;
    }
}
