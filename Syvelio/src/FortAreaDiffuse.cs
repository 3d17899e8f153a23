/*
 * Animates a repeating grow-and-reset pulse on its transform's X and Y scale, running only between
 * InitAreaDiffuse and ResetInit.
 */
using UnityEngine;

public class FortAreaDiffuse : MonoBehaviour
{
    private float time;
    private float scale;
    public float minLocalScale = 0.1f;
    float maxLocalScale = 1;

    public float speed = 0.1f;
    private bool hasInit;
    
    public void InitAreaDiffuse()
    {
        hasInit = true;
    }

    void Update()
    {
        if (hasInit)
        {            
            time += Time.deltaTime * speed;
            // Keeps only the fractional part so the phase wraps: at speed 0.1 one cycle takes 10
            // seconds, and a phase of 1.03 becomes 0.03.
            time = time - (int)time;
            scale = Mathf.Lerp(minLocalScale, maxLocalScale, time);
            transform.localScale = new Vector3(scale, scale, 1);
        }
    }

    public void ResetInit()
    {
        hasInit = false;
    }
}
