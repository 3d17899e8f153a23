/*
 * Polls Unity touches each frame and turns them into IInput calls on curInputMgr: touch-down,
 * per-frame press, drag once a finger has moved past a threshold, pinch stretch from the change in
 * two-finger distance, touch-up, and a click for releases that never became a drag. Touches that
 * begin over UI, or while InputEnabled is false, are not marked down, which blocks the drag,
 * stretch, up and click calls that depend on that flag. curInputMgr must be set before the first
 * touch.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Syvelio.Common
{
    public class InputAction : MonoBehaviour
    {
        private bool _isDown_1;
        private bool _isDown_2;
        private bool _isPress;
        private bool _isDrag;
        private bool _isStretch;
        private bool _isUp;
        private bool _isClick;

        private Vector3 _lastTouchPos_1;
        private Vector3 _lastTouchPos_2;

        public IInput curInputMgr;

        private Vector3 _downPos;
        private bool _UIOperation;

        /// <summary>
        /// Pixels a single finger must move from its down point before drag events start.
        /// </summary>
        private float _dragMoveMini = 30f;

        /// <summary>
        /// Defaults to false, so only OnPress is sent until input is enabled.
        /// </summary>
        public bool InputEnabled
        {
            get;
            set;
        }

        void Update()
        {
            // Per-frame flags are cleared first. _isStretch is not cleared here; it lasts until
            // every finger lifts.
            _UIOperation = false;
            float stretch = 0.0f;
            _isClick = false;
            _isUp = false;
            _isPress = false;
            if (Input.touchCount > 0) {
                _UIOperation = CommonUtil.checkUIOp(Input.mousePosition);
                Vector3 pos = Input.touches[0].position;
                _isPress = true;
                // Sent every frame that a touch exists, regardless of InputEnabled or UI, so the
                // camera's sample buffer keeps filling.
                curInputMgr.OnPress(pos);

                if (Input.touchCount == 1) {
                    if (Input.GetTouch(0).phase == TouchPhase.Began) {
                        onDown(pos);
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                        onDrag(pos);
                    }
                } else {
                    if (Input.GetTouch(1).phase == TouchPhase.Began) {
                        onDown2();
                        _lastTouchPos_2 = Input.touches[1].position;
                    }

                    Vector3 secondTouchPos = Input.touches[1].position;
                    if ((_isDown_1 && _isDown_2) && (
                            Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)) {
                        // stretch is the change in finger distance since the last frame: 200 px
                        // apart becoming 240 px gives +40.
                        float curDis = Vector2.Distance(pos, secondTouchPos);
                        float lastDis = Vector2.Distance(_lastTouchPos_1, _lastTouchPos_2);

                        stretch = curDis - lastDis;
                        if (stretch != 0) {
                            _isStretch = true;
                            curInputMgr.OnStretch(stretch);
                        }
                    }
                    // Updated every frame, so the next stretch compares against this frame.
                    _lastTouchPos_2 = secondTouchPos;
                }

                if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                    // A release that ends a pinch gets no up or click.
                    if (!_isStretch) {
                        onUp(pos);
                    }
                    _isDown_1 = false;
                }

                if (Input.touchCount > 1) {
                   
                    if (Input.GetTouch(1).phase == TouchPhase.Ended) {
                        _isDown_2 = false;
                    }
                }
                // Stored after processing, so onDrag receives the previous frame's position.
                _lastTouchPos_1 = pos;
            } else {
                _isStretch = false;
            }
        }

        private void onDown(Vector3 touchPos)
        {
            if (!InputEnabled) {
                return;
            }
            if (_UIOperation) {
                return;
            }

			_isDown_1 = true;
            _isDrag = false;
            _downPos = touchPos;
            curInputMgr.OnTouchDown(_downPos);
        }

        private void onDown2()
        {
            if (!InputEnabled) {
                return;
            }
            if (_UIOperation) {
                return;
            }
            _isDown_2 = true;
        }

        private void onPress(Vector3 touchPos)
        {
            if (!InputEnabled) {
                return;
            }
			if (!_isDown_1) {
				return;
			}
            _isPress = true;
            curInputMgr.OnPress(touchPos);
        }

        private void onDrag(Vector3 touchPos)
        {
            if (!InputEnabled) {
                return;
            }
			if (!_isDown_1) {
				return;
			}
            // Once past the threshold, drag stays on until the next down resets it.
            if (!_isDrag && Vector3.Distance(touchPos, _downPos) > _dragMoveMini) {
                _isDrag = true;
            }
            if (_isDrag) {
                curInputMgr.OnDrag(touchPos, _lastTouchPos_1);
            }
        }

        private void onUp(Vector3 touchPos)
        {
            if (!InputEnabled) {
                return;
            }
			if (!_isDown_1){
                return;
            }
            _isUp = true;
            curInputMgr.OnTouchUp(touchPos);
            // OnTouchUp always comes first, and only releases that never became a drag count as
            // clicks.
            if (!_isDrag) {
                curInputMgr.OnClick(touchPos);
                _isClick = true;
            }
        }

        
    }
}
