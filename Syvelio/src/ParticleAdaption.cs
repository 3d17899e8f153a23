/*
 * Stretches the object to follow the screen's aspect ratio relative to the toResolution design
 * size, checking every frame and rescaling only when the screen size changes.
 */
using UnityEngine;

public class ParticleAdaption : MonoBehaviour {

    public bool canvasScale;
    public Vector2 toResolution;
    Vector2 screenCurrentSize;
    Vector3 tmpVect3;
    Vector3 initScale;

    float initRate;
    float curRate;
    float scaleX = 1.0f;
    float scaleY = 1.0f;

    void Start()
    {
        tmpVect3 = new Vector3();
        // Starting from the design size means no rescale happens while the screen matches it;
        // toResolution.y must be non-zero.
        screenCurrentSize = toResolution;

        initRate = toResolution.x / toResolution.y;
        curRate = initRate;
        initScale = transform.localScale;

        
        CheckSetScale();
    }

    void CheckSetScale()
    {
        if (Screen.width != screenCurrentSize.x || Screen.height != screenCurrentSize.y)
        {
            screenCurrentSize.Set(Screen.width, Screen.height);
            curRate = screenCurrentSize.x / screenCurrentSize.y;
            // For a 1280x720 design on a 1024x768 screen, scaleX is 1.333 / 1.778 = 0.75: x
            // shrinks to 0.75, or with canvasScale y grows by 1.333 instead.
            scaleX = curRate / initRate;

            if (canvasScale && scaleX < 1.0f)
            {
                scaleY = initRate / curRate;
                tmpVect3.Set(initScale.x, initScale.y * scaleY, 1f);
            }
            else
            {
                tmpVect3.Set(initScale.x * scaleX, initScale.y, 1f);
            }
            transform.localScale = tmpVect3;
        }

    }

    void Update()
    {
        CheckSetScale();
    }
}
