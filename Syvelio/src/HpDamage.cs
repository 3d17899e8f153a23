/*
 * Pops floating damage numbers from a small pool of copies of damageTextTemplate. Text objects
 * move between a queue of free ones and a queue of shown ones in launch order. Start records the
 * template position and seeds the free queue, so it must run before TriggerDamage; Update hides
 * expired numbers and glides the rest toward originalPos + popOffset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HpDamage : MonoBehaviour
{
    public TextMesh damageTextTemplate;
    public float maxDamageCount = 3;
    public Vector3 popOffset = new Vector3(0, 10, 0);
    public float popTime = 4.0f;
    public float stayTime = 2.0f;
    private Vector3 originalPos;

    private Queue<TextMesh> availableDamageList = new Queue<TextMesh>();
    private Queue<PopItem> popDamageList = new Queue<PopItem>();

    void Start()
    {
        originalPos = damageTextTemplate.transform.localPosition;
        availableDamageList.Clear();
        popDamageList.Clear();
        availableDamageList.Enqueue(damageTextTemplate);
    }

    public void TriggerDamage(float damage)
    {
        TextMesh dmg = GetAnEmptyDamage();
        if (dmg == null)
        {
            return;
        }
        dmg.text = "-" + damage.ToString();
        dmg.transform.localPosition = originalPos;
        dmg.gameObject.SetActive(true);
        // Each number lives popTime + stayTime in real time, 6 seconds with the defaults, while
        // the glide itself uses Time.deltaTime.
        popDamageList.Enqueue(new PopItem() { TextObj = dmg, EndPos = this.originalPos + this.popOffset, PopTime = popTime, EndTime = Time.realtimeSinceStartup + popTime + stayTime, FinishPop = false });
    }

    private TextMesh GetAnEmptyDamage()
    {
        TextMesh result = null;
        if (availableDamageList.Count > 0)
        {
            result = availableDamageList.Dequeue();
        }
        else if (availableDamageList.Count + popDamageList.Count < maxDamageCount)
        {
            // Only reached when none are free, so the cap effectively limits how many numbers are
            // on screen at once.
            GameObject copy = GameObject.Instantiate(damageTextTemplate.gameObject) as GameObject;
            copy.transform.SetParent(damageTextTemplate.transform.parent, false);
            var cometText = copy.GetComponent<TextMesh>();
            result = cometText;
        }
        else
        {
            // With the cap reached, the oldest shown number is taken; TriggerDamage queues it
            // again at the back with fresh timing.
            PopItem popDamage = popDamageList.Dequeue();
            result = popDamage.TextObj;
        }
        return result;
    }

    // Update is called once per frame
    void Update()
    {
        //pop in
        if (popDamageList.Count > 0)
        {
            var popItem = popDamageList.Peek();
            // Only the head is checked, so at most one number is hidden per frame.
            if (popItem.EndTime <= Time.realtimeSinceStartup)
            {
                popDamageList.Dequeue();
                popItem.TextObj.gameObject.SetActive(false);
                availableDamageList.Enqueue(popItem.TextObj);
            }

            foreach (PopItem item in popDamageList)
            {
                if (!item.FinishPop)
                {
                    Vector3 velocity = Vector3.zero;
                    // velocity restarts at zero each frame and the smooth time scales with frame
                    // time, e.g. 0.1 s at 60 fps with PopTime 4, so the step depends on PopTime
                    // rather than frame rate.
                    Vector3 newPos = Vector3.SmoothDamp(item.TextObj.transform.localPosition, item.EndPos, ref velocity, Time.deltaTime * (item.PopTime + 2.0f));
                    item.TextObj.transform.localPosition = newPos;
                    // Within about 0.71 units (squared distance 0.5) the glide stops.
                    if ((newPos - item.EndPos).sqrMagnitude < 0.5)
                        item.FinishPop = true;
                }
            }
        }
    }

    /// <summary>
    /// A class rather than a struct, so setting FinishPop inside the foreach changes the queued
    /// item.
    /// </summary>
    private class PopItem
    {
        public TextMesh TextObj { get; set; }

        public Vector3 EndPos { get; set; }

        public float PopTime { get; set; }

        public float EndTime { get; set; }

        public bool FinishPop { get; set; }
    }
}
