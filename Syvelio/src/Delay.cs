/*
 * Hides this object and its children at start, then turns them all back on after delayTime
 * seconds.
 */
using UnityEngine;

public class Delay : MonoBehaviour {

	public float delayTime = 1f;

	// Use this for initialization
	void Start () 
	{
		this.gameObject.SetActiveRecursively(false);
		Invoke("DelayFunc", delayTime);
	}

	private void DelayFunc()
	{
		this.gameObject.SetActiveRecursively(true);
	}
}
