/*
 * Runs the world-map overlay. It shows the focused point as rounded-down map coordinates and
 * places a rotated marker inside its parent's area, pointing along the offset between the focus
 * and the home point, with the distance as text. It also mirrors a loading flag into an Animator.
 * Callers reach it through the static Instance, which Awake sets and OnDestroy clears.
 * UpdateFocusCoordinate refreshes the marker and the coordinates, and clicking the marker asks
 * WorldSceneManager to focus the player.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * 世界地图镜头信息坐标
 */
public class UIWorldViewComp : MonoBehaviour
{
    private static UIWorldViewComp instance = null;
    public static UIWorldViewComp Instance { get { return instance; } }

    public Text xInput;
    public Text yInput;
    public Button goBtn;

    public RectTransform homeMarkGroupTrans;
    public Text distanceText;
    private Vector2 contentSize;
    private float contentRadius;
    
    private const float Distance_Threshold = 5000f;

    public Animator loadingAnimator;
    private int isloadingParamID;
    public bool IsLoading { get; private set; }

    void Awake()
    {
        instance = this;
        // Hashing the parameter name once spares SetBool a string lookup on every call.
        isloadingParamID = Animator.StringToHash("isloading");
        this.IsLoading = false;
    }

    void Start()
    {
        Canvas.ForceUpdateCanvases();

        // The marker is placed inside its parent's rect, and half that rect's diagonal is the
        // radius the direction is scaled to; e.g. 800 by 600 gives 500.
        RectTransform contentTrans = homeMarkGroupTrans.transform.parent.transform as RectTransform;
        this.contentSize = new Vector2(contentTrans.rect.width, contentTrans.rect.height);
        this.contentRadius = this.contentSize.magnitude / 2;

        homeMarkGroupTrans.gameObject.SetActive(false);
        homeMarkGroupTrans.GetComponent<Button>().onClick.AddListener(OnHomeMarkClick);

        this.SetLoadingState(false);
    }

    void OnDestroy()
    {
        instance = null;
    }

    private void InitCoordGroup()
    {
        goBtn.onClick.AddListener(OnGoBtnClick);
    }

    public void SetHomeClickVisiable(bool visialbe)
    {
        if(homeMarkGroupTrans != null)
            homeMarkGroupTrans.gameObject.SetActive(visialbe);
    }
    
    #region Coord

    public void UpdateFocusCoordinate(Vector3 coordinate)
    {
        Vector3 playerPos = WorldSceneManager.instance.GetPlayerPos();
        // Adds the logic-to-world ratio on x and z to the player position before it is used as the
        // home point.
        Vector3 convertOffset = new Vector3(WorldSceneModel.LogicToWorldRatio, 0, WorldSceneModel.LogicToWorldRatio);
        this.UpdateHomeMarkGroup(coordinate, playerPos + convertOffset);
        this.UpdateCoordGroup(coordinate);
    }

    /// <summary>
    /// 世界坐标系中心X,Z坐标值
    /// </summary>
    /// <param name="coordinate">Coordinate.</param>
    void UpdateCoordGroup(Vector3 coordinate)
    {
        // Converts world units back to map coordinates, taking x from world x and y from world z,
        // rounded down.
        coordinate /= WorldSceneModel.LogicToWorldRatio;
        Vector2 viewCoord = new Vector2(coordinate.x, coordinate.z);
        xInput.text = Mathf.Floor(viewCoord.x).ToString();
        yInput.text = Mathf.Floor(viewCoord.y).ToString();
    }

    /// <summary>
    /// 输入xy坐标跳转事件
    /// </summary>
    void OnGoBtnClick()
    {
        // int.Parse throws on text that is not an integer. Values outside 0..Map_Width or
        // 0..Map_Height are ignored; valid ones are scaled to world units and focused.
        Vector2 input = new Vector3(int.Parse(xInput.text), int.Parse(yInput.text));
        if (input.x < 0 || input.x > WorldSceneModel.Map_Width)
        {
            return;
        }
        if (input.y < 0 || input.y > WorldSceneModel.Map_Height)
        {
            return;
        }
        input *= WorldSceneModel.LogicToWorldRatio;
        WorldSceneManager.instance.focusTarget(new Vector3(input.x, 0, input.y));
    }




    public void UpdateHomeMarkGroup(Vector3 focusWorldPos, Vector3 homeWorldPos)
    {
        if ((this.homeMarkGroupTrans == null) || (this.distanceText == null))
            return;

        Vector3 targetDir = homeWorldPos - focusWorldPos;

        Quaternion viewRotation = Quaternion.Euler(0, -45, 0);
        // The offset is negated and turned -45 degrees about the vertical axis before it drives
        // the marker.
        targetDir = viewRotation * (-targetDir);
        // A squared length under 5000 (a length below about 70.7) or a home at the origin hides
        // the marker.
        if (targetDir.sqrMagnitude < Distance_Threshold || homeWorldPos == Vector3.zero)
        {
            this.homeMarkGroupTrans.gameObject.SetActive(false);
            return;
        }

        // The distance is shown in map units without decimals.
        this.distanceText.text = string.Format("{0:F0} 海里", targetDir.magnitude / WorldSceneModel.LogicToWorldRatio);
        this.distanceText.transform.localEulerAngles = new Vector3(0, 0, 0);
        if (targetDir.x < 0)
        {
            // The label is turned 180 degrees when the direction points to negative x, where the
            // marker angle lies between 90 and 270.
            this.distanceText.transform.localEulerAngles = new Vector3(0, 0, 180);
        }

        targetDir = targetDir.normalized;
        float angle = Vector3.Angle(Vector3.right, targetDir);
        // Vector3.Angle returns only 0 to 180, so a negative z maps to the other half; e.g.
        // (0,0,-1) gives 90, which becomes 270.
        if (targetDir.z < 0)
            angle = 360 - angle;

        this.homeMarkGroupTrans.gameObject.SetActive(true);
        this.homeMarkGroupTrans.localEulerAngles = new Vector3(0, 0, angle);

        targetDir *= contentRadius;
        Vector3 localXVector = Vector3.Project(targetDir, Vector3.right);
        Vector3 localYVector = Vector3.Project(targetDir, Vector3.forward);
        float xPos = localXVector.x;
        // Projected x and z are clamped to half the content size; e.g. with 800 by 600 and a
        // radius of 500, a direction along +x gives x 500, clamped to 400.
        if (xPos > this.contentSize.x / 2)
        {
            xPos = this.contentSize.x / 2;
        }
        else if (xPos < -this.contentSize.x / 2)
        {
            xPos = -this.contentSize.x / 2;
        }
        float yPos = localYVector.z;
        if (yPos > this.contentSize.y / 2)
        {
            yPos = this.contentSize.y / 2;
        }
        else if (yPos < -this.contentSize.y / 2)
        {
            yPos = -this.contentSize.y / 2;
        }

        Vector3 localPos = new Vector3(xPos, yPos, 0);
        // Pulls the position 100 units toward the centre, so the example above ends at (300, 0).
        localPos = (localPos.magnitude - 100) * localPos.normalized;    //修正基地位置
        this.homeMarkGroupTrans.localPosition = localPos;
    }

    void OnHomeMarkClick()
    {
        WorldSceneManager.instance.focusPlayer();
    }
    #endregion

    public void SetLoadingState(bool loading)
    {
        // A call with the current state returns at once; e.g. the call in Start returns here
        // because Awake already cleared IsLoading.
        if (this.IsLoading == loading)
            return;

        this.IsLoading = loading;
        if (this.loadingAnimator != null)
        {
            this.loadingAnimator.SetBool(this.isloadingParamID, this.IsLoading);
        }
        // Ending the loading while the manager's area refresh is at End reports completion to it.
        if ((!this.IsLoading) && (WorldSceneManager.instance.AreaEntityRefreshState == WorldSceneManager.AreaEntityRefreshStateEnum.End))
        {
            WorldSceneManager.instance.OnEndRefreshAndLoading();
        }
    }
}
