/*
 * Pulses this object's local scale up from one to scale and back down, once per Beat call or
 * continuously while auto-beat is on. Update runs the animation from the shared add and beat
 * fields.
 */
using UnityEngine;

public class UIBeat : MonoBehaviour {

    public float scale = 1.2f;

    public float beatSpeed = 0.5f;

    float add;

    bool beat = false;
    //自动beat
    bool autoBeat = false;
    
    public void Beat() {
        // Inactive objects get no Update, so a beat requested now is dropped rather than left
        // pending.
        if (this.gameObject.activeInHierarchy == false) {
            return;
        }
        add = beatSpeed;
        beat = true;
    }

    /// <summary>
    /// 自动Beat
    /// </summary>
    /// <param name="autoBeat"></param>
    public void AutoBeat(bool autoBeat) {
        this.autoBeat = autoBeat;

        if (this.autoBeat)
        {
            add = beatSpeed;
            beat = true;
        }
        else {
            beat = false;
            add = 0;
            this.transform.localScale = Vector3.one;
        }
    }

	void Update ()
    {
        if (beat == false) {
            return;
        }
        Vector3 val = this.transform.localScale + Vector3.one * add * Time.deltaTime;
       
        this.transform.localScale = val;

        // Scale grows by add per second, so with beatSpeed 0.5 and scale 1.2 the peak comes after
        // about 0.4 s. The fixed -0.5 rate then shrinks it back over a similar time.
        if (val.x >= scale)
        {
            add = -0.5f;
            this.transform.localScale = Vector3.one * scale;
        }
        else if(val.x <= 1  && add <= 0)
        {
            // Falling back to one while shrinking either restarts the pulse under auto-beat or
            // ends it at exact unit scale.
            if (this.autoBeat)
            {
                add = beatSpeed;
            }
            else {
                beat = false;
                add = 0;
                this.transform.localScale = Vector3.one;
            }
        }
	}
}
