/*
 * Holds a canvas scaler and a 1080 by 1920 reference size.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class CanvasMacth : MonoBehaviour
{
    public CanvasScaler canvasScaler;
    int screenWidth;
    int screenHeight;

    int referenceWidth = 1080;
    int referenceHeight = 1920;
}
