/*
 * Toggles the sibling Animator on and off at random intervals. Update starts DelayFunction
 * whenever isReady is set; the coroutine flips anim.enabled, waits, then sets isReady again.
 * OnEnable arms the cycle and OnDisable stops it.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (Animator))]
public class AnimRandomInterval : MonoBehaviour {
    protected Animator anim;
    protected bool isReady = false;
	// Use this for initialization
	void Start () 
    {
        if (!anim) 
        {
            anim = gameObject.GetComponent<Animator>();
        }
	}
    void OnEnable()
    {
        isReady = true;
        
    }
    void OnDisable()
    {
        StopCoroutine("DelayFunction");
        isReady = false;
    }
    IEnumerator DelayFunction()
    {
        // The int overload excludes the max, so the wait is a whole 1 to 7 seconds.
        float interval = UnityEngine.Random.Range(1, 8);
        anim.enabled = !anim.enabled;
        yield return new WaitForSeconds(interval);
        isReady = true;
    }
	// Update is called once per frame
	void Update () 
    {
        if (isReady)
        {
            isReady = false;
            StartCoroutine("DelayFunction");
        }
	}
}
