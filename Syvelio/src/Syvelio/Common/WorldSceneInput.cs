/*
 * Adapts the IInput touch events for the world scene by forwarding each one unchanged to the scene
 * manager's cameraCtrl, except clicks. Clicks go to the manager's ClickAction instead, and the
 * touch position is dropped.
 */
using UnityEngine;
using Syvelio.Scene;

namespace Syvelio.Common
{
    public class WorldSceneInput : IInput
    {
        WorldSceneManager manager;

        public WorldSceneInput(WorldSceneManager mgr)
        {
            manager = mgr;
        }

        public void OnTouchDown(Vector3 touchPos)
        {
            manager.cameraCtrl.onTouchDown(touchPos);
        }

        public void OnPress(Vector3 touchPos)
        {
            manager.cameraCtrl.onPress(touchPos);
        }

        public void OnDrag(Vector3 touchPos, Vector3 lastTouchPos)
        {
            manager.cameraCtrl.onDrag(touchPos, lastTouchPos);
        }

        public void OnStretch(float delta)
        {
            manager.cameraCtrl.onStretch(delta);
        }

        public void OnTouchUp(Vector3 touchPos)
        {
            manager.cameraCtrl.onTouchUp(touchPos);
        }

        public void OnClick(Vector3 touchPos)
        {
            manager.ClickAction();
        }
    }
}
