/*
 * Plays a sound on the shared sound object when the Toggle's value changes, or only when it turns
 * on if ignoreDeselect is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSound : MonoBehaviour
{
    public string sound = "UI_Click_Select";
    public bool ignoreDeselect = true;

    Toggle _select { get { return GetComponent<Toggle>(); } }
    void Start()
    {
        // The choice is made once, at Start. Changing ignoreDeselect later has no effect.
        if (ignoreDeselect)
        {
            _select.onValueChanged.AddListener((isOnChange) =>
            {
                if (_select.isOn)
                {
                    PlaySound();
                }
            });
        }
        else
        {
            _select.onValueChanged.AddListener((isOnChange) =>
            {
                PlaySound();
            });
        }
    }

    private void PlaySound()
    {
        AudioManager.Instance.PlaySound(sound);
    }
}
