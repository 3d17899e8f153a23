/*
 * Callbacks an input handler implements to receive touch down, press, drag with previous position,
 * pinch stretch, release and click.
 */
using UnityEngine;

namespace Syvelio.Common
{
    /// <summary>
    /// InputAction 把触摸转成的输入回调
    /// </summary>
    public interface IInput
    {
        void OnTouchDown(Vector3 pos);
        void OnPress(Vector3 pos);
        void OnDrag(Vector3 pos, Vector3 lastPos);
        void OnStretch(float delta);
        void OnTouchUp(Vector3 pos);
        void OnClick(Vector3 pos);
    }
}
