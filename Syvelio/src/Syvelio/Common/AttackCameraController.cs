using UnityEngine;
using System.Collections;


namespace Syvelio.Common
{
    public class AttackCameraController : MonoBehaviour , IInput
    {
        //相机可视角度，
        [HideInInspector]
        public Vector2 zoomRange = new Vector2( 16f, 170);

        public float distance = 100;

        public float defaultOrthoSize = 19;

        public float dragZoomScale = 0.2f;
        public float dragZoomOrthoScale;
        public float zoomScale = 50f;

		public Vector2 zoomRange_Ortho;


		private float _dragMoveMini = 15.0f;
        private DragPath _dragMoveStart = new DragPath();
        public int _dragMoveEndSampleCount = 10;

        private bool _isDrag = false;

		protected GameObject mGo = null;
		protected Transform mTrans = null;

		public GameObject cachedGameObject
		{
			get
			{
				if(mGo == null)mGo = this.gameObject;
				return mGo;
			}
		}

		public Transform cachedTransform
		{
			get
			{
				if(mTrans == null)mTrans = this.transform;
				return mTrans;
			}
		}

		public float inertiaScale = 0.7f;
		public float inertiaElasticity = 0.25f;
		public float startInertiaSpeedScale = 1;
        public float inertiaMiniMoveDis = 30;
		public float miniInertiaSpeed = 70000;

		public Vector2 leftTop = new Vector2(200, 500);
		public Vector2 rightBottom = new Vector2(400, 300);

		//第一个触摸点的坐标
		public Vector3 mLastTouchPos = Vector3.zero;

        //与camera绑定
        private Transform _focusTrans;

		private bool mTouching_Right = false;
		private bool mTouching_1 = false;
		private bool mTouching_multi = false;

        private DragPath[] _dragEndPath;
        private int _pathIndex = 0;
        private int _pathNodeCount = 0;

		public bool isMove = false;

		bool inertia = false;
		Vector3 inertiaSpeed = Vector3.zero;
		Vector3 inertiaMoveSpeed;

		#region 相机

		Camera mCamera;
		Transform mCameraTrans;

		Camera mCamera_MoveCtrl;
		Transform mCamera_MoveCtrlTrans;

		Camera mCamera_Entity;
		Camera mCamera_OpUILayer;

		Camera opCamera;

		#endregion

		#region Drag统计

		private float mapPlaneEquation; // y = 0;
		protected int dragCount;
		protected int dragType;
		protected int dragEventMaxCount;
		protected System.Action dragCountEvent;

		#endregion
		
		protected System.Action<Vector3> focusAction;

		private bool lockDrag = false;

        public bool Touching_multi { get { return mTouching_multi;} }

        public bool isDrag { get { return _isDrag; } }

        void Start ()
		{
			mCamera = cachedGameObject.GetComponent<Camera>();
			mCameraTrans = mCamera.transform;
			mCamera_Entity = mCamera.GetComponent<Camera>();
			mCamera_OpUILayer = mCamera.GetComponent<Camera>();

			Transform opCameraTrans = CommonUtil.myFindChild (cachedTransform, "OpCamera");
			opCamera = opCameraTrans.GetComponent<Camera>();

			Ray ray = mCamera.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
			Vector3 touchPos = getRayHitMapPlane(ray);

            GameObject focus = new GameObject();
            focus.name = "focus";
            _focusTrans = focus.transform;
            _focusTrans.parent = cachedTransform;
            _focusTrans.position = touchPos;

			addMoveCtrlCamera ();


			setOrthoSize( defaultOrthoSize);

            _dragEndPath = new DragPath[_dragMoveEndSampleCount];
            for(int i = 0; i < _dragMoveEndSampleCount; i ++)
            {
                _dragEndPath[i] = new DragPath();
            }
		}
		
		// Update is called once per frame
		void Update ()
		{
			// 惯性
			if(inertia)
			{
				inertiaSpeed = Vector3.SmoothDamp(inertiaSpeed, Vector3.zero,  ref inertiaMoveSpeed,  inertiaElasticity, float.PositiveInfinity, Time.unscaledDeltaTime);
				cameraCtrl(inertiaSpeed, 0);

				if(Vector3.Distance(inertiaSpeed, Vector3.zero) < 0.01f)
				{
					inertia = false;
					inertiaSpeed = Vector3.zero;
				}
			}




		}

		public bool isCameraEdge(Vector3 touchPos, out Vector3 vecDirection)
		{
			vecDirection = Vector3.zero;

			float sideOffset = 110;
			float offsetForce = 2;

			if(touchPos.x < sideOffset)
			{
				vecDirection = Vector3.left;
			}

			if(touchPos.x > Screen.width - sideOffset)
			{
				vecDirection = Vector3.right;
			}

			if(touchPos.y < sideOffset + 50)
			{
				vecDirection = Vector3.back;
			}

			if(touchPos.y > Screen.height - sideOffset- 50)
			{
				vecDirection = Vector3.forward;
			}

			vecDirection = vecDirection * offsetForce;

			return vecDirection != Vector3.zero;
		}


		private void addMoveCtrlCamera()
		{

			GameObject moveCtrlObj = new GameObject();
			moveCtrlObj.name = "Camera_MoveCtrl";
			Transform moveCtrlTrans = moveCtrlObj.transform;

			moveCtrlTrans.parent = cachedTransform;
			moveCtrlTrans.localPosition = Vector3.zero;
			moveCtrlTrans.localRotation = Quaternion.identity;
			moveCtrlTrans.localScale = Vector3.one;
			
			moveCtrlTrans.parent = cachedTransform.parent;
			
			Vector3 localPos = moveCtrlTrans.localPosition;
			
			
			#if !UNITY_EDITOR
			localPos.x = 0;
			localPos.z = 0;

			#else
			
			localPos.x = 0;
			localPos.z = 0;
			
			#endif
			
			moveCtrlTrans.localPosition = localPos;
			
			mCamera_MoveCtrl = moveCtrlObj.AddComponent<Camera>();
			mCamera_MoveCtrl.CopyFrom(mCamera);
			
			mCamera_MoveCtrl.cullingMask = 0;
			
			mCamera_MoveCtrl.enabled = false;

			// 斜45
			moveCtrlTrans.localRotation = Quaternion.Euler(45, 0, 0);
			
			mCamera_MoveCtrlTrans = mCamera_MoveCtrl.transform;
		}

        //斜角一直为45
		//deltaPos 已发生的矢量偏移值
		//zoomDelta 缩放值
		protected void cameraCtrl(Vector3 deltaPos, float zoomDelta, bool jump = false)
		{
			if(lockDrag)
			{
				return;
			}
			
			Transform trans = mCameraTrans;
			//先透视再正交，顺序不能交换
			zoom_Orthographic(zoomDelta);

			
			if(!deltaPos.Equals(Vector3.zero))
			{
				//没移动，则不需要处理
				
				Vector3 prevPos = CommonUtil.correctZero(_focusTrans.position);
				
				if(jump)
				{

					trans.Translate(deltaPos, Space.World);

                    //因为WorldSceneManager发报包更新寻路有15帧延迟,所以这边要延迟一段时间再执行后续操作
                    if (focusAction != null)
                    {
                        StartCoroutine(AsyncClickAction());
                    }
				}
				else
				{


					Quaternion euler = Quaternion.Euler( 0, 45, 0);
					Vector3 calcPos = euler * -deltaPos;

					trans.Translate(calcPos, Space.World);

					bool stop = false;
					Vector3 pos = ClampCameraPos(trans.position, out stop);
					trans.position = pos;

					if(stop)
					{
						inertia = false;
					}
				}
			}
            else
            {
                if (focusAction != null)
                {
                    focusAction = null;
                }
            }
		}


		private void zoom_Perspective(float zoomDelta)
		{
			Transform trans = mCameraTrans;
			if(zoomDelta != 0)
			{
				zoomDelta *= dragZoomScale;

				Vector3 focusPos = _focusTrans.position;

				Vector3 oldPos = trans.position;
				
				trans.Translate(new Vector3(0, 0, zoomDelta));

				Vector3 newPos = trans.position;

				if(newPos.y > zoomRange.y || newPos.y < zoomRange.x)
				{
					float clampHeight = Mathf.Clamp(newPos.y, zoomRange.x, zoomRange.y);
					
					float ratio = (clampHeight - oldPos.y) / (newPos.y - oldPos.y);

					Vector3 dir = newPos - oldPos;

					Vector3 pos = oldPos + dir * ratio;
					
					trans.position = pos;
				}


				mCamera_MoveCtrlTrans.position += trans.position - oldPos;

                _focusTrans.position = focusPos;

                distance = Vector3.Distance(trans.position, focusPos);
			}


		}

		private void zoom_Orthographic(float zoomDelta)
		{
			zoomDelta *= dragZoomOrthoScale;
			float curSize = mCamera.orthographicSize;
			curSize += zoomDelta;
			curSize = Mathf.Clamp( curSize, zoomRange_Ortho.x, zoomRange_Ortho.y);
			setOrthoSize(curSize);
		}


		protected void setOrthoSize (float size)
		{
			mCamera.orthographicSize = size;
			mCamera_MoveCtrl.orthographicSize = size;
			
			mCamera_Entity.orthographicSize = size;

			mCamera_OpUILayer.orthographicSize = size;

			opCamera.orthographicSize = size;
		}


        private void calcInertia()
        {
            int index =  (_pathIndex - 1 + _dragMoveEndSampleCount) % _dragMoveEndSampleCount;
            DragPath end = _dragEndPath[index];

            if(Vector3.Distance(_dragMoveStart.touchPos, end.touchPos) < inertiaMiniMoveDis)
            {
                return;
            }

            DragPath start = _dragMoveStart;
            if(_pathNodeCount > _dragMoveEndSampleCount)
            {
                start = _dragEndPath[_pathIndex];
            }

            float speed = DragPath.dragSpeed(start, end);
            //低速不计算
            if (speed < miniInertiaSpeed)
            {
                return;
            }
            setInertiaState(start.touchPos, end.touchPos);
        }

        private void setInertiaState(Vector3 start, Vector3 end)
        {
			int nodeCount = Mathf.Min(_pathNodeCount, _dragMoveEndSampleCount);
			inertia = true;


			Vector3 dir = -getTwoTouchWorldOffset(start, end);
			
            inertiaSpeed = dir / Mathf.Max(nodeCount - 1, 1) * inertiaScale;
            inertiaMoveSpeed = inertiaSpeed * startInertiaSpeedScale;
        }


        


		#region

		public void focusTargetPos(Vector3 pos, System.Action<Vector3> action = null)
		{   
			//这是非常粗暴的聚焦方法，先这样用着，聚焦出错的话可以改成走当前的3D射线射到平面的方式
			pos.y = _focusTrans.position.y;

            Vector3 offset = pos - _focusTrans.position;

            focusAction = action;

            cameraCtrl(offset, 0, true);
		}

		//带滑动效果
		public void focusTargetPosWithSlide(Vector3 pos, System.Action action = null)
		{
			cameraCtrlWithSlide(pos, 0, action);
		}

		/// <summary>
		/// 相机过滤带滑动效果
		/// HugeMap UI 点击切换场景时，使用，而不是直接改变transform 达到动画效果
		/// </summary>
		/// <param name="Pos"></param>
		/// <param name="zoomDelta"></param>
		private void cameraCtrlWithSlide(Vector3 Pos, float zoomDelta,System.Action action=null)
		{
			Transform trans = mCameraTrans;
            
			//先透视再正交，顺序不能交换
			zoom_Orthographic(zoomDelta);

			
			if(!Pos.Equals(Vector3.zero))
			{
				//没移动，则不需要处理
				
				Vector3 localPos = trans.localPosition;

				Pos.y = _focusTrans.position.y;

				Vector3 focusOffest = Pos - _focusTrans.position;

				Vector3 end = focusOffest + localPos;

				uTweenLocalPosition tw = uTweenLocalPosition.Begin( trans.gameObject, localPos, end, 1f, 0f);
				tw.method = EaseType.easeInSine;
				tw.onFinished = new UnityEngine.Events.UnityEvent();
				tw.onFinished.AddListener(()=>
					{
						DestroyImmediate(tw);

						Vector3 currentPos = CommonUtil.correctZero(Pos);
						Vector3 validPos = WorldSceneManager.instance.GetCyclePos(currentPos);
						validPos.y = currentPos.y;

						if (Vector3.Distance(currentPos, validPos) > 0.05f)
						{
							Vector3 dec = validPos - currentPos;
							trans.position += dec;
						}

						if(action!=null)
						{
							action();
						}
						
					});

			}
            else if(action != null)
            {
                action();    
            }
		}




		#endregion

		private Vector3 getRayHitMapPlane(Ray ray)
		{
			Vector3 tmp = ray.origin + ray.direction;
			Vector3 target = ray.origin + ((mapPlaneEquation - ray.origin.y) / (tmp.y - ray.origin.y)) * ray.direction;
			return target;
		}



		//获取两个触摸点在世界空间的偏移量
		private Vector3 getTwoTouchWorldOffset(Vector3 start, Vector3 end)
		{

	

			Ray startRay = mCamera_MoveCtrl.ScreenPointToRay(start);
			Ray endRay = mCamera_MoveCtrl.ScreenPointToRay(end);
		
			Vector3 startInWorld = Vector3.zero;
			Vector3 endInWorld = Vector3.zero;
			
			startInWorld = getRayHitMapPlane (startRay);
			endInWorld = getRayHitMapPlane (endRay);

			Vector3 offSetInWorld = endInWorld - startInWorld;
			
			return offSetInWorld;
		}

		public void OnTouchDown(Vector3 touchPos)
		{
            if(dragType != 0)
            {
                dragType = 1;
            }
            mTouching_1 = true;

			inertia = false;
			_isDrag = false;

            _dragMoveStart.set(touchPos, Time.timeSinceLevelLoad);
		}

		//记录拖动路径
        //path个数会随着滑动的时间变长
        public void OnPress(Vector3 touchPos)
        {
            _pathNodeCount ++;
            _dragEndPath[_pathIndex].set(touchPos, Time.timeSinceLevelLoad);
            _pathIndex = (_pathIndex + 1) % _dragMoveEndSampleCount;
        }

		public void OnDrag(Vector3 touchPos, Vector3 lastTouchPos)
		{
            if(dragType == 1)
            {
                dragType = 2;
            }

			//位移，世界空间
			Vector3 offsetInWorld = Vector3.zero;
			
			offsetInWorld = -getTwoTouchWorldOffset(lastTouchPos, touchPos);

			offsetInWorld.y = 0;
			
			if(!offsetInWorld.Equals(Vector3.zero))
			{
				cameraCtrl(offsetInWorld, 0f);
			}
		}

		
		public void OnStretch(float delta)
		{
			if(delta != 0)
			{
				cameraCtrl(Vector3.zero, delta);
			}
		}
		
		public void OnTouchUp(Vector3 touchPos)
		{
            if(dragType == 2)
            {
                #if !ATTACK_LOCAL_TEST

                dragType = 3;
                dragCount++;
                if(dragCount >= dragEventMaxCount && dragCountEvent != null)
                {
                    dragCountEvent();
                }

                #endif
            }

            calcInertia();

            mTouching_1 = false; 
            _pathNodeCount = 0;
		}


		public Camera getLandCam()
		{
			return mCamera;
		}

		public Camera getEntityCam()
		{
			return mCamera_Entity;
		}

        public bool IsFocusTransformAvailable()
        {
            return _focusTrans != null;
        }

        public Vector3 GetFocusPos()
        {
            return _focusTrans.position;
        }

		public Camera getOpUILayerCamera()
		{
			return mCamera_OpUILayer;
		}

		public bool isInInertia()
		{
			return inertia;
		}

		protected virtual IEnumerator AsyncClickAction()
		{
			int count = 0;

			while(count < 15)
			{
				count ++;
				yield return null;
			}

			WorldSceneManager.instance.ClickActionOnScreenCenter ();

			if(focusAction != null)
			{
				focusAction(_focusTrans.position);
			}
			focusAction = null;
		}

		public void SetLockDragFlag(bool flag)
		{
			lockDrag = flag;
		}

		// Clamp the specified pos.
		// stop = 是否即将碰撞
		protected virtual Vector3 ClampCameraPos(Vector3 pos, out bool stop)
		{
			stop = false;

			if(pos.x <= leftTop.x || pos.x >= rightBottom.x)
			{
				if(pos.z <= rightBottom.y || pos.z >= leftTop.y)
				{
					stop = true;
				}
			}
			
			pos.x = Mathf.Clamp(pos.x, leftTop.x, rightBottom.x);
			pos.z = Mathf.Clamp(pos.z, rightBottom.y, leftTop.y);
			return pos;
		}

        #region Path
        public class DragPath
        {
            //路径点的坐标,跟随touch
            public Vector3 touchPos;

            //路径达到此点的时间
            public float time;

            public DragPath()
            {
                
            }

            public void set(Vector3 pTouchPos, float pTime)
            {
                touchPos = pTouchPos;
                time = pTime;
            }

            public static float dragSpeed(DragPath start, DragPath end)
            {
                return (end.touchPos - start.touchPos).sqrMagnitude/(end.time - start.time);
            }
        }
        #endregion

        public void OnClick(Vector3 touchPos)
        {
        }
	}
}
