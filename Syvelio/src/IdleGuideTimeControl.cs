/*
 * Blinks the child object named "dialogImg". A counter advances 0.1 every 0.1 s, and the image
 * shows while the counter is below showTime and hides until it reaches intervalTime, after which
 * the cycle restarts.
 */
using UnityEngine;

public class IdleGuideTimeControl : MonoBehaviour
{
    private GameObject imgObj;
    public float showTime = 2.0f;
    public float intervalTime = 10.0f;
    private float waitTime = 0.1f;
    private float tickInterval = 0.1f;

	void Start ()
    {
        imgObj = this.gameObject.transform.FindChild("dialogImg").gameObject;
        InvokeRepeating("CountSecondFunc", 0, tickInterval); 
    }

    void Update ()
    {
        
    }

    void CountSecondFunc()
    {
        waitTime += tickInterval;
        if(waitTime < showTime)
            imgObj.SetActive(true);
        else if(waitTime > showTime && waitTime < intervalTime)
            imgObj.SetActive(false);
        else if(waitTime > intervalTime)
        {
            // With showTime under 0.01 the cycle never restarts, so the image stays hidden.
            if (showTime < (1e-2))
                return;
            waitTime = 0.1f;
            imgObj.SetActive(true);
        }
    }
}
