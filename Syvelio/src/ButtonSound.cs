/*
 * Plays the configured sound on the shared sound object each time the Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonSound : MonoBehaviour
{
    public string sound;

    private Button button
    {
        get
        {
            return GetComponent<Button>();
        }
    }

    void Start()
    {
        AddPlaySoundEvent();
    }

    public void AddPlaySoundEvent()
    {
        // Removing the listener first keeps repeated calls from adding a second one.
        button.onClick.RemoveListener(PlaySound);
        button.onClick.AddListener(PlaySound);
    }

    private void PlaySound()
    {
        AudioManager.Instance.PlaySound(sound);
    }
}
