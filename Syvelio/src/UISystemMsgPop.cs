/*
 * Shows one message line in a given colour, then fades it out over time and deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISystemMsgPop : MonoBehaviour
{
    public Text titleText;
    public CanvasGroup canvasGroup;
    public float hideDelay = 1.5f;

    private float leftTime;
    private void FixedUpdate()
    {
        if (leftTime<0)
        {
            gameObject.SetActive(false);
            return;
        }
        leftTime -= Time.deltaTime;
        // Clamping leftTime to 0..1 keeps full alpha until the last second; with hideDelay 1.5 the
        // text stays opaque for 0.5 s, then fades over 1 s.
        float alpha = Mathf.Clamp01(leftTime);
        canvasGroup.alpha = alpha;
        if (leftTime < 0)
        {
            gameObject.SetActive(false);
        }
    }

    public void Show(string msg, Color col)
    {
        titleText.text = msg;
        titleText.color = col;
        leftTime = hideDelay;
        canvasGroup.alpha = 1;
        gameObject.SetActive(true);
    }
}
