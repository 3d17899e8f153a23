/*
 * Gives an animated object its own sound emitter, and lets animation events post named sound
 * events on it.
 */
using UnityEngine;

public class AnimSound : MonoBehaviour
{
    void Start()
    {

        AkGameObj obj = this.gameObject.AddComponent<AkGameObj>();
        obj.isEnvironmentAware = false;
    }

    public void Sound(string eventName)
    {
        if (eventName != null && eventName != string.Empty)
        {
            AudioManager.Instance.PlaySound(eventName, this.gameObject);
        }
    }
}
