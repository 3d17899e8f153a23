/*
 * Shows a resource amount as short text and animates its changes. UpData either jumps to the new
 * value, or shows a floating +/- label, beats the image and lets Update count the display toward
 * the target. SetResource sets the value directly with no animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIResource : MonoBehaviour
{
    private double target = 0;
    private double cur = 0;
    private double step = 1;

    public Image image;
    public Text text;
    public Text change;
    private Vector3 changePosition;

    private UIBeat beatScript;

    void Awake()
    {
        changePosition = change.transform.localPosition;
        change.gameObject.SetActive(false);
        beatScript = image.GetComponent<UIBeat>();
    }

    public void SetResource(int cur)
    {
        this.cur = cur;
        this.target = cur;
        this.text.text = GetShortNum(cur);
        step = 1;
    }

    public void UpData(int target, bool withAni)
    {
        if (!withAni || !gameObject.activeInHierarchy)
        {
            cur = target;
            this.target = target;
            text.text = GetShortNum(target);
        }
        else
        {
            // The difference is measured from the previous target, not the displayed value, so a
            // change that arrives mid-count starts from where the count was heading.
            double change = target - this.target;
            if (change > 0)
            {
                this.change.text = "+" + change.ToString();
                this.change.color = Color.green;
                this.change.transform.localPosition = changePosition;
                this.change.gameObject.SetActive(true);
                iTween.MoveAdd(this.change.gameObject, new Vector3(0, 0.5f, 0), 1);
                // changeSet hides the label 1.2 s later, after the 1 s iTween move has ended.
                Invoke("changeSet", 1.2f);
                if (beatScript != null)
                    beatScript.Beat();
            }
            else if (change < 0)
            {
                this.change.text = change.ToString();
                this.change.color = Color.red;
                this.change.transform.localPosition = changePosition;
                this.change.gameObject.SetActive(true);
                iTween.MoveAdd(this.change.gameObject, new Vector3(0, -1f, 0), 1);
                Invoke("changeSet", 1.2f);
                if (beatScript != null)
                    beatScript.Beat();
            }
            if (change != 0)
            {
                // Using the difference as the per-second step makes each count take about one
                // second. From 100 to 150, cur rises 50 per second and is clamped at 150.
                step = change;
            }
            this.target = target;
        }
    }

    void Update()
    {
        if (cur != target)
        {
            cur += step * Time.deltaTime;

            if (step >= 0)
            {
                if (cur > target)
                    cur = target;
            }
            else
            {
                if (cur < target)
                    cur = target;
            }
            text.text = GetShortNum((int)cur);
        }
    }

    void changeSet()
    {
        change.gameObject.SetActive(false);
    }

    private string GetShortNum(int data)
    {
        string rs = string.Empty;
        // Above 100000 one decimal of ten-thousands is shown, so 123456 becomes 12.3万. Above 10000
        // two decimals are shown, so 23456 becomes 2.35万; smaller values print whole.
        if (data > 10000 * 10)
        {
            rs = string.Format("{0:f1}万", data / 10000.0);
        }
        else if (data > 10000)
        {
            rs = string.Format("{0:f2}万", data / 10000.0);
        }
        else
        {
            rs = data.ToString();
        }

        return rs;
    }
}
