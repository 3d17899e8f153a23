/*
 * Pans, zooms and moves a home-scene camera in response to touch events and scripted calls.
 * InputAction drives it through the IInput methods. OnTouchDown marks a gesture start, OnPress
 * fills a ring buffer of timed samples each frame, OnDrag pans and OnStretch zooms. OnTouchUp
 * turns the buffered samples into an inertia velocity, which Update decays frame by frame. Screen
 * drags become world offsets by casting rays from a hidden, non-rendering copy of the camera onto
 * a horizontal ground plane, and every pan goes through CameraOp, which clamps the camera to a
 * rectangle, while tween-based methods move it to buildings, positions or along a scan route.
 */
using UnityEngine;
using System;
using LuaInterface;
using Syvelio.Home;
using Syvelio.Scene;

namespace Syvelio.Common
{
    public class HomeCameraController : MonoBehaviour, IInput
    {
        public float dragZoomScale = 0.2f;
        /// <summary>
        /// Multiplies a pinch delta before it is added to the orthographic size or field of view.
        /// Because it is negative, spreading the fingers shrinks the size and zooms in: a 40 px
        /// spread gives 40 × -0.05 = -2, so 19 becomes 17 before clamping to zoomRange_Ortho.
        /// </summary>
        public float dragZoomOrthoScale = -0.05f;

        /// <summary>
        /// Applied to all three cameras once in Start.
        /// </summary>
        public float defaultOrthoSize = 19f;

        /// <summary>
        /// Base distance for CameraMoveToBuild; with dcb_Y and dcb_Z it is divided by the field of
        /// view. At 50 degrees the camera ends 240 × 62 / 50 = 297.6 units above and 240 × 91 / 50
        /// = 436.8 units behind the building, and both offsets shrink as the field of view widens.
        /// </summary>
        public float ditanceCameraBuild = 240f;

        private int dcb_Y = 62;
        private int dcb_Z = 91;
        private GameObject cachedGameObject;
        public GameObject CachedGameObject
        {
            get
            {
                if (cachedGameObject == null) {
                    cachedGameObject = gameObject;
                }
                return cachedGameObject;
            }
        }
        private Transform cachedTransform;
        public Transform CachedTransform
        {
            get
            {
                if (cachedTransform == null) {
                    cachedTransform = transform;
                }
                return cachedTransform;
            }
        }

        /// <summary>
        /// One timed touch sample in screen pixels. dragSpeed returns squared pixel distance
        /// divided by elapsed seconds, so 300 px in 0.5 s gives 90000 / 0.5 = 180000, the figure
        /// that miniInertiaSpeed is compared against.
        /// </summary>
        public class DragPath
        {
            public Vector3 touchPos;
            public float time;

            public DragPath() { }
            public void set(Vector3 pTouchPos, float pTime)
            {
                touchPos = pTouchPos;
                time = pTime;
            }
            public static float dragSpeed(DragPath start, DragPath end)
            {
                return (end.touchPos - start.touchPos).sqrMagnitude / (end.time - start.time);
            }
        }
        /// <summary>
        /// Position and time of the touch-down, used as the start sample while the ring buffer has
        /// not wrapped.
        /// </summary>
        private DragPath dragMoveStartPos = new DragPath();
        /// <summary>
        /// Ring buffer of the latest OnPress samples. pathIndex is the next slot to write, which is
        /// also the oldest sample once the buffer is full, and pathNodeCount counts samples since
        /// the last touch-up.
        /// </summary>
        private DragPath[] dragPathList;
        private int pathIndex;
        private int pathNodeCount;
        /// <summary>
        /// Sizes the ring buffer in Start and is also the modulus for its indices, so it must not
        /// change after Start.
        /// </summary>
        public int dragMoveSampleCount = 10;

        /// <summary>
        /// Tunes the fling. inertiaScale scales the start velocity, inertiaElasticity is the
        /// SmoothDamp time in seconds, and startInertiaSpeedScale seeds SmoothDamp's velocity. A
        /// release must pass both inertiaMiniMoveDis (pixels) and miniInertiaSpeed (squared pixels
        /// per second) to fling.
        /// </summary>
        public float inertiaScale = 0.7f;
        public float inertiaElasticity = 0.25f;
        public float startInertiaSpeedScale = 1f;
        public float inertiaMiniMoveDis = 30f;
        public float miniInertiaSpeed = 70000f;


        private bool inertia;
        /// <summary>
        /// World offset applied each frame while inertia is true; inertiaMoveSpeed is the velocity
        /// that SmoothDamp carries by reference between frames.
        /// </summary>
        private Vector3 inertiaSpeed;
        private Vector3 inertiaMoveSpeed;


        public Camera MainCamera
        {
            get;
            private set;
        }

        public Camera OpCamera
        {
            get;
            private set;
        }

        private Transform mainCameraTransform;
        /// <summary>
        /// Hidden copy of the main camera, used only to cast drag rays. It sits under the shared
        /// parent and does not follow the main camera's pans, so a given screen drag maps to the
        /// same ground distance at a given zoom.
        /// </summary>
        private Camera mainCameraMove;
        private Transform mainCameraMoveTransform;

        public object BuildManager
        {
            get;
            private set;
        }

        /// <summary>
        /// Minimum (x) and maximum (y) of the orthographic size, or of the field of view in degrees
        /// for a perspective camera. CameraScan zooms to x first and back out to y at the end.
        /// </summary>
        public Vector2 zoomRange_Ortho;

        /// <summary>
        /// leftTop.x and rightBottom.x bound camera x, and rightBottom.y and leftTop.y bound camera
        /// z. With the defaults, x stays in [-300, 400] and z in [-600, -100].
        /// </summary>
        public Vector2 leftTop = new Vector2(-300, -100);
        public Vector2 rightBottom = new Vector2(400, -600);

        /// <summary>
        /// Height of the horizontal ground plane that GetRayHitMapPlane intersects.
        /// </summary>
        private float mapPlaneEquation;

        /// <summary>
        /// funDrag runs on every OnDrag call, and funDradEnd on every OnTouchUp.
        /// </summary>
        public System.Action funDrag;
        public System.Action funDradEnd;

        /// <summary>
        /// Child of the camera, placed where the screen centre meets the ground. focusPointOffset
        /// is its offset from the camera at creation, which ClampFocusPos uses to convert between
        /// focus and camera positions.
        /// </summary>
        private Transform focusPointTransform;
        private Vector3 focusPointOffset;
        private Action<Vector3> focusAction;

        public bool IsFocusTransformAvailable()
        {
            return focusPointTransform != null;
        }

        /// <summary>
        /// Dereferences the focus point, so it works only after Start has created it;
        /// IsFocusTransformAvailable tells whether it exists.
        /// </summary>
        public Vector3 GetFocusPos()
        {
            return focusPointTransform.position;
        }

        /// <summary>
        /// Camera position saved by CameraMoveToBuild for RestoreCameraPos.
        /// </summary>
        private Vector3 mainCameraPerPos;

        /// <summary>
        /// Reads MainCamera and mainCameraTransform, so it must run after InitCamera.
        /// </summary>
        private void AddFocusPoint(){
            Ray ray = MainCamera.ScreenPointToRay(new Vector3(Screen.width/2, Screen.height/2, 0));
            Vector3 pos = GetRayHitMapPlane(ray);
            GameObject focusPoint = new GameObject();
            focusPoint.name = "focus";
            focusPointTransform = focusPoint.transform;
            // Parenting to the camera makes the point move with every pan.
            focusPointTransform.parent = CachedTransform;
            focusPointTransform.position = pos;
            focusPointOffset = focusPointTransform.position - mainCameraTransform.position;
        }

        /// <summary>
        /// Allocates every slot up front, so OnPress only overwrites values.
        /// </summary>
        private void InitDragPath()
        {
            dragPathList = new DragPath[dragMoveSampleCount];
            for(int i=0; i<dragMoveSampleCount; i++){
                dragPathList[i] = new DragPath();
            }
        }

        private void InitCamera()
        {
            MainCamera = CachedGameObject.GetComponent<Camera>();
            mainCameraTransform = MainCamera.transform;
            Transform opCamera = CommonUtil.myFindChild(CachedTransform, "OpCamera");
            OpCamera = opCamera.GetComponent<Camera>();
        }

        /// <summary>
        /// Order matters. InitCamera sets MainCamera, which AddFocusPoint and AddMoveCtrlCamera
        /// read. SetOrthoSize needs the move-control camera and OpCamera to exist. InitDragPath
        /// must run before the first OnPress.
        /// </summary>
        private void Start()
        {
            InitCamera();
            AddFocusPoint();
            AddMoveCtrlCamera();
            SetOrthoSize(defaultOrthoSize);
            InitDragPath();
        }

        private void Update()
        {
            if (inertia) {
                // SmoothDamp eases the per-frame offset toward zero over about inertiaElasticity
                // seconds. Unscaled time keeps the fling moving when Time.timeScale is zero.
                inertiaSpeed = Vector3.SmoothDamp(inertiaSpeed, Vector3.zero, ref inertiaMoveSpeed, 
                    inertiaElasticity, float.PositiveInfinity, Time.unscaledDeltaTime);
                CameraOp(inertiaSpeed, 0, false);

                // Below 0.01 units per frame the fling ends and is zeroed, so tiny residual moves
                // stop.
                if (Vector3.Distance(inertiaSpeed, Vector3.zero) < 0.01f) {
                    inertia = false;
                    inertiaSpeed = Vector3.zero;
                }
            }
        }

        /// <summary>
        /// Finds the sibling "Camera_MoveCtrl" and snaps it to this camera's world pose by
        /// parenting it here with identity local values. It then moves the object back under the
        /// shared parent; setting Transform.parent keeps world position, so its local position
        /// becomes the camera's, and x and z are then zeroed to leave only its height.
        /// </summary>
        private void AddMoveCtrlCamera() 
        {
            GameObject go = CommonUtil.myFindChild(CachedTransform.parent, "Camera_MoveCtrl").gameObject;
            Transform trans = go.transform;
            trans.parent = CachedTransform;
            trans.localPosition = Vector3.zero;
			trans.localRotation = Quaternion.identity;
			trans.localScale = Vector3.one;
			
			trans.parent = CachedTransform.parent;
			Vector3 lPos = trans.localPosition;
			lPos.x = 0;
			lPos.z = 0;
			trans.localPosition = lPos;
			
            mainCameraMove = go.GetComponent<Camera>();
            // CopyFrom gives it the same projection. A zero culling mask and a disabled component
            // mean it never renders, and the 45-degree pitch fixes the angle at which its rays
            // meet the ground.
            mainCameraMove.CopyFrom(MainCamera);
            mainCameraMove.cullingMask = 0;
            mainCameraMove.enabled = false;
            trans.localRotation = Quaternion.Euler(45, 0, 0);
            mainCameraMoveTransform = mainCameraMove.transform;
        }

        //移动,放大建筑的时候镜头向内部移动
        private void CameraOp(Vector3 deltaPos, float zoomDelta, bool jump = false)
        {
            // Zoom is applied before the early return, so OnStretch can pass a zero offset and
            // still zoom.
            OrthographicZoom(zoomDelta);
			if (deltaPos.Equals(Vector3.zero)) {
				return;
			}

            // The move is in world space, so the offset is not rotated by the camera's pitch. The
            // result is then clamped, and reaching a corner ends any inertia.
            mainCameraTransform.Translate(deltaPos, Space.World);

            bool stop = false;
            var tmp = ClampCameraPos(mainCameraTransform.position, out stop);
            mainCameraTransform.position = tmp;
            if (stop) {
                inertia = false;
            }
        }

        //放大建筑用的
        void OrthographicZoom(float zoomDelta)
        {
            // Reads the orthographic size or, for a perspective camera, the field of view, so the
            // same delta scale and range apply to degrees. A zero delta only re-clamps the current
            // value into zoomRange_Ortho.
            float nowSize = defaultOrthoSize;
            if (MainCamera.orthographic) {
                nowSize = MainCamera.orthographicSize;
            } else {
                nowSize = MainCamera.fieldOfView;
            }
            
            zoomDelta *= dragZoomOrthoScale;
            nowSize += zoomDelta;
            nowSize = Mathf.Clamp(nowSize, zoomRange_Ortho.x, zoomRange_Ortho.y);
            SetOrthoSize(nowSize);
        }

        /// <summary>
        /// Keeps the main, move-control and op cameras at one size, so drag rays match what is
        /// shown. It is also the target of the iTween update message sent in CameraScan.
        /// </summary>
        void SetOrthoSize(float size)
        {
            if (MainCamera.orthographic) {
                MainCamera.orthographicSize = size;
                mainCameraMove.orthographicSize = size;
                OpCamera.orthographicSize = size;
            } else {
                MainCamera.fieldOfView = size;
                mainCameraMove.fieldOfView = size;
                OpCamera.fieldOfView = size;
            }
        }

        //点击抬起后计算惯性
        private void CalcInertia()
        {
            // Slot of the last sample written: with pathIndex 0 and 10 slots, (0 - 1 + 10) % 10 =
            // 9.
            int endPathIndex = (pathIndex -1 + dragMoveSampleCount) % dragMoveSampleCount;
            var endDragPath = dragPathList[endPathIndex];
            // A release that ends less than inertiaMiniMoveDis pixels from the touch-down position
            // gets no fling.
            if (Vector3.Distance(dragMoveStartPos.touchPos, endDragPath.touchPos) < inertiaMiniMoveDis) {
                return;
            }

            // Until more samples than slots have been taken, the buffer covers the whole gesture,
            // so the touch-down is the start. After wrapping, pathIndex holds the oldest sample,
            // so speed is measured over only the last dragMoveSampleCount samples.
            var startDragPath = dragMoveStartPos;
            if (pathNodeCount > dragMoveSampleCount) {
                startDragPath = dragPathList[pathIndex];
            }

            // Measured in squared pixels per second, the unit of miniInertiaSpeed.
            float speed = DragPath.dragSpeed(startDragPath, endDragPath);
            if (speed < miniInertiaSpeed) {
                return;
            }

            SetInertiaState(startDragPath.touchPos, endDragPath.touchPos);
        }

        /// <summary>
        /// Turns the screen drag into a per-frame world velocity. The ground offset is negated so
        /// the camera moves against the finger, then divided by the number of sample intervals. For
        /// example, 90 units over 10 samples gives 90 / 9 × 0.7 = 7 units per frame with the
        /// default inertiaScale.
        /// </summary>
        private void SetInertiaState(Vector3 start, Vector3 end)
        {
            int pathNodeLength = Mathf.Min(pathNodeCount, dragMoveSampleCount);
            inertia = true;
            Vector3 moveOffset = -GetTwoTouchWorldOffset(start, end);
            inertiaSpeed = moveOffset / Mathf.Max(pathNodeLength - 1, 1) * inertiaScale;
            // Seeds the velocity that SmoothDamp carries between frames, scaled by
            // startInertiaSpeedScale.
            inertiaMoveSpeed =  inertiaSpeed * startInertiaSpeedScale;
        }

        /// <summary>
        /// Moves the camera so that the focus point lands on pos. The target is first clamped as a
        /// camera position and given the focus point's height so the move stays horizontal; the
        /// difference is then applied through CameraOp.
        /// </summary>
        public void FocusTargetPos(Vector3 pos, Action<Vector3> action = null)
        {
            pos = ClampFocusPos(pos);
            pos.y = focusPointTransform.position.y;

            Vector3 offset = pos - focusPointTransform.position;
            focusAction = action;
            CameraOp(offset, 0, true);
        }

        /// <summary>
        /// Tweens the camera through a route given as flattened x, z pairs in posArr, at height
        /// 600, one leg per call, recursing from each tween's finish. index is the even offset of
        /// the current pair.
        /// </summary>
        public void CameraScan(LuaFunction func, object[] posArr, int index = 0)
        {
            if (index == 0) {
                // Zooms to the narrowest size only on the first leg.
                SetOrthoSize(zoomRange_Ortho.x);
			}
			UnityEngine.Vector3 sPos = mainCameraTransform.position;
			int length = posArr.Length / 2;
			UnityEngine.Vector3 ePos = new Vector3(float.Parse(posArr[index].ToString()), 600f, float.Parse(posArr[index + 1].ToString()));
			// Duration is distance × 2 / 190 seconds, so a 380-unit leg takes 4 s.
			uTweenLocalPosition tw = uTweenLocalPosition.Begin(mainCameraTransform.gameObject, sPos, ePos, (ePos - sPos).magnitude * 2 / 190f, 0);
			tw.method = EaseType.easeInSine;
			tw.onFinished = new UnityEngine.Events.UnityEvent();
			tw.onFinished.AddListener(() => {
				// Removes the finished tween component from the camera.
				UnityEngine.Object.DestroyImmediate(tw);
				// Recurses while another pair remains. With three pairs (length 3), index goes 0,
				// 2, 4; at 4 the test 2 < 2 fails, so the Lua callback runs and the camera zooms
				// from zoomRange_Ortho.x to zoomRange_Ortho.y over one second through SetOrthoSize
				// messages to this GameObject.
				if (index / 2 < length - 1) {
					index += 2;
                    CameraScan(func, posArr, index);
				} else {
					if (func != null) {
						func.Call();
					}
					iTween.ValueTo(MainCamera.gameObject, iTween.Hash("onupdate", "SetOrthoSize", "from", zoomRange_Ortho.x, "to", zoomRange_Ortho.y, "duration", 1));
				}
			});
        }

        /// <summary>
        /// Pans over 0.5 s at the current height so that the camera, pitched by its x rotation,
        /// looks at the building. The z offset is pulled back by the height difference times
        /// tan(pitch): at 45° with the camera 600 above the building, it stops 600 units short of
        /// it on z.
        /// </summary>
        public void SlideToBuild(int slotID)
        {
            // A zero delta only re-clamps the current zoom into range before the move.
            OrthographicZoom(0);
            BuildingEntity build = BuildingManager.Instance.GetBuildBySlotID(slotID);
            Vector3 buildPos = build.CachedTransform.position;
			UnityEngine.Vector3 sPos = mainCameraTransform.position;
            Vector3 offset = buildPos - sPos;
            offset.z += offset.y * Mathf.Tan(mainCameraTransform.eulerAngles.x * Mathf.Deg2Rad);
            Vector3 ePos = offset + sPos;
            ePos.y = sPos.y;

			uTweenLocalPosition tw = uTweenLocalPosition.Begin(mainCameraTransform.gameObject, sPos, ePos, 0.5f, 0);
			tw.method = EaseType.easeInSine;
			tw.onFinished = new UnityEngine.Events.UnityEvent();
			tw.onFinished.AddListener(() => {
				UnityEngine.Object.DestroyImmediate(tw);
			});
        }

        /// <summary>
        /// Saves the current position for RestoreCameraPos, then moves the camera over 0.5 s to a
        /// point above and behind the building whose distance depends on the field of view.
        /// </summary>
        public void CameraMoveToBuild(int slotID)
        {
            BuildingEntity build = BuildingManager.Instance.GetBuildBySlotID(slotID);
            Vector3 buildPos = build.CachedTransform.position;
			UnityEngine.Vector3 sPos = mainCameraTransform.position;
            mainCameraPerPos = sPos;

            // The extra height term ((50 / fov) - 1) × 120 is zero at 50 degrees, positive below
            // it and negative above it.
            Vector3 ePos =
				new Vector3(buildPos.x, buildPos.y + (ditanceCameraBuild * dcb_Y/ MainCamera.fieldOfView) + ((50.0f / MainCamera.fieldOfView) - 1) * 120f, buildPos.z - ditanceCameraBuild * dcb_Z / MainCamera.fieldOfView);

			uTweenLocalPosition tw = uTweenLocalPosition.Begin(mainCameraTransform.gameObject, sPos, ePos, 0.5f, 0);
			tw.method = EaseType.easeInSine;
			tw.onFinished = new UnityEngine.Events.UnityEvent();
			tw.onFinished.AddListener(() => {
				UnityEngine.Object.DestroyImmediate(tw);
			});
        }

        /// <summary>
        /// Tweens back over 0.5 s to the position saved by the most recent CameraMoveToBuild.
        /// </summary>
        public void RestoreCameraPos()
        {
            Vector3 perPos = mainCameraPerPos;

            Vector3 sPos = mainCameraTransform.position;
            Vector3 ePos = perPos;
            

            uTweenLocalPosition tw = uTweenLocalPosition.Begin(mainCameraTransform.gameObject, sPos, ePos, 0.5f, 0);
            tw.method = EaseType.easeInSine;
            tw.onFinished = new UnityEngine.Events.UnityEvent();
            tw.onFinished.AddListener(() =>
            {
                UnityEngine.Object.DestroyImmediate(tw);
            });
        }

        /// <summary>
        /// Turns a focus target into a camera position, clamps it and turns it back, so focus
        /// targets obey the same rectangle as pans.
        /// </summary>
        private Vector3 ClampFocusPos(Vector3 pos){
            pos -= focusPointOffset;
            bool stop;
            pos = ClampCameraPos(pos, out stop);
            pos += focusPointOffset;
            return pos;
        }

        /// <summary>
        /// stop is set only when both x and z are on or beyond a bound, that is, at a corner. x =
        /// -350 with z = -50 stops, while x = -350 with z = -300 only clamps x, letting inertia
        /// keep sliding along the edge.
        /// </summary>
        private Vector3 ClampCameraPos(Vector3 pos, out bool stop)
        {
            stop = false;
            if (pos.x <= leftTop.x || pos.x >= rightBottom.x) {
                if (pos.z <= rightBottom.y || pos.z >= leftTop.y) {
                    stop = true;
                }
            }
            pos.x = Mathf.Clamp(pos.x, leftTop.x, rightBottom.x);
            pos.z = Mathf.Clamp(pos.z, rightBottom.y, leftTop.y);
            return pos;
        }

        //射线与地面相交
        private Vector3 GetRayHitMapPlane(Ray ray)
        {
            // rayPoint.y - origin.y equals direction.y, so the factor is the ray parameter at
            // which the height reaches mapPlaneEquation.
            Vector3 rayPoint = ray.origin + ray.direction;
            Vector3 hitPoint = ray.origin + (mapPlaneEquation - ray.origin.y) / (rayPoint.y - ray.origin.y) * ray.direction;
            return hitPoint;
        }

        #region IInput Implementation

        //双指在地图上的拖动量
        private Vector3 GetTwoTouchWorldOffset(Vector3 start, Vector3 end)
        {
            // Rays come from the move-control camera, so the offset depends on the screen delta
            // and zoom, not on where the main camera has panned.
            Ray startRay = mainCameraMove.ScreenPointToRay(start);
            Ray endRay = mainCameraMove.ScreenPointToRay(end);
            Vector3 startPoint = Vector3.zero;
            Vector3 endPoint = Vector3.zero;

            startPoint = GetRayHitMapPlane(startRay);
            endPoint = GetRayHitMapPlane(endRay);
            
            return endPoint - startPoint;
        }

        /// <summary>
        /// Tests layers in priority order. A building is looked up on the hit object's parents, so
        /// child colliders count, and gets selected. Otherwise a chest on the hit object itself is
        /// reported to the home scene, and otherwise a ground hit clears the selection; the ray
        /// uses the mouse position rather than touchPos.
        /// </summary>
        public void OnClick(Vector3 touchPos)
        {
			RaycastHit hitInfo;
			Vector3 pos = Input.mousePosition;
			Ray ray = MainCamera.ScreenPointToRay(pos);
			if (Physics.Raycast(ray, out hitInfo, MainCamera.farClipPlane, LayerMaskConst.HomeBuild)) {
                Transform hitTransform = hitInfo.transform;
                
                BuildingEntity building = hitTransform.GetComponentInParent<BuildingEntity>();
                if (building != null)
                {
                    BuildingManager.Instance.SelectBuildingByID(building.SlotID);
                }
			} else if(Physics.Raycast(ray, out hitInfo, MainCamera.farClipPlane, LayerMaskConst.Chest)){

                Transform hitTransform = hitInfo.transform;
                Syvelio.Home.Chest.ChestEntity chest = hitTransform.GetComponent<Syvelio.Home.Chest.ChestEntity>();
                if (chest != null)
                {
                    HomeSceneManager.Instance.OnChestClick(chest.ID);
                }
            }
            else
            {
                if(Physics.Raycast(ray, out hitInfo, MainCamera.farClipPlane, LayerMaskConst.groundHit))
                {
                    BuildingManager.Instance.UnSelectBuilding();
                }
            }
        }

        public void UnSelectBuilding()
        {
            BuildingManager.Instance.ClearCurrentSelect();
        }

        /// <summary>
        /// Pans by the negated ground offset between the previous and current touch, so the map
        /// follows the finger. y is zeroed to keep the camera's height, and every drag frame also
        /// clears the building selection.
        /// </summary>
        public void OnDrag(Vector3 touchPos, Vector3 lastTouchPos)
        {
            Vector3 tmp = Vector3.zero;
            tmp = -GetTwoTouchWorldOffset(lastTouchPos, touchPos);
            tmp.y = 0;
            if (!tmp.Equals(Vector3.zero)) {
                CameraOp(tmp, 0, false);
            }
            if (funDrag != null) {
                funDrag();
            }
            BuildingManager.Instance.UnSelectBuilding();
        }
        

        /// <summary>
        /// Called every frame while a finger is down; it writes a timed sample and advances the
        /// ring index, so with 10 slots index 9 wraps to 0.
        /// </summary>
        public void OnPress(Vector3 touchPos)
        {
            pathNodeCount++;
            dragPathList[pathIndex].set(touchPos, Time.timeSinceLevelLoad);
            pathIndex = (pathIndex +1) % dragMoveSampleCount;
        }

        public void OnStretch(float delta)
        {
            if (delta != 0) {
                CameraOp(Vector3.zero, delta, false);
            }
        }

        public void OnTouchDown(Vector3 touchPos)
        {
            // A new touch cancels any running fling before the gesture start is recorded.
            inertia = false;
            dragMoveStartPos.set(touchPos, Time.timeSinceLevelLoad);
        }

        public void OnTouchUp(Vector3 touchPos)
        {
            // CalcInertia must run before pathNodeCount is reset, since it reads the count to
            // choose the start sample and the divisor.
            CalcInertia();
            pathNodeCount = 0;

            if (funDradEnd != null) {
                funDradEnd();
            }
        }
        #endregion
    } 
}
