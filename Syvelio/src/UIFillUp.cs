using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills an image from a start amount toward full over totalTime, updating in steps about every 1.5
/// seconds.
/// </summary>
public class UIFillUp : MonoBehaviour
{
    public Image imgFill;

    private float totalTime;
    private float beginFill;

    private bool inited;

    private float dis;

    private float passed;

    public void UpdateTime(float time, float curFill)
    {
        totalTime = time;
        beginFill = curFill;
        passed = 0;
        imgFill.fillAmount = beginFill;
        inited = true;

        // A zero time would divide by zero below, so the fill is set once and updating stays off.
        if (time == 0)
        {
            inited = false;
            imgFill.fillAmount = curFill;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!inited)
            return;

        if (imgFill.fillAmount > 1.0f)
            return;

        dis += Time.deltaTime;

        if (dis < 1.5f)
            return;

        // passed sums the steps, e.g. after two 1.5 s steps of a 10 s fill it is 0.3 of the span.
        passed += dis;
        float percent = passed / totalTime;

        float size = (1f - beginFill) * percent;

        float rs = beginFill + size;

        if (rs > 1.0f)
            rs = 1.0f;

        imgFill.fillAmount = rs;

        dis = 0;
    }
}
