/*
 * Moves the object along a named iTween path in a linear loop, facing along the path, and starts
 * its Animation only after amiDelay seconds. OnEnable runs before Start, so that delay lets Play
 * come after the Stop in Start.
 */
using UnityEngine;

public class BirdFly : MonoBehaviour
{

    Animation an;

    public float speed = 1f;
    public float delay = 1f;

    public float amiSpeed = 1.0f;
    public float amiDelay = 1.0f;

    void Start()
    {
        an = GetComponent<Animation>();
        an.Stop();

        iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath(GetComponent<iTweenPath>().pathName), "speed", speed, "looptype", "loop", "orienttopath", true, "easetype", "linear", "delay", delay));

    }

    void OnEnable()
    {
        Debug.Log("PlayAnim " + gameObject.name);
        Invoke("PlayAnim", amiDelay);
    }

    void PlayAnim()
    {
        an.Play();
    }

}
