/*
 * On Start, finds its Text if none is assigned, colours it red, keeps the object across scene
 * loads, stops it from catching UI clicks and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{

    public float updateInterval = 0.5f;
    private double lastInterval;
    private int frames = 0;
    private double fps;
    private string fpsstr;
    private double timeNow;
    public Text text;

    // Use this for initialization
    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
        if (text == null)
        {
            text = GetComponent<Text>();
        }
        text.color = Color.red;
        DontDestroyOnLoad(this.gameObject);
        text.raycastTarget = false;
        text.gameObject.SetActive(false);
    }
}
