/*
 * Posts an open sound on first Start and on each later enable, and a close sound on each later
 * disable, through the shared sound object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSound : MonoBehaviour
{
    private bool start = false;

    private string _openSound
    {
        get;
        set;
    }
    private string _closeSound
    {
        get;
        set;
    }

    public string openSound = "UI_Main_Open";
    public string closeSound = "UI_Main_Close";
    void Start()
    {
        if (openSound.Length > 0)
        {
            _openSound = openSound;
        }
        else
        {
            _openSound = null;
        }

        if (closeSound.Length > 0)
        {
            _closeSound = closeSound;
        }
        else
        {
            _closeSound = null;
        }

        PlaySound(_openSound);
        // OnEnable runs before Start on the first activation, so this flag keeps the open sound
        // from playing twice.
        start = true;
    }

    void OnEnable()
    {
        if (start)
        {
            PlaySound(_openSound);
        }
    }

    void OnDisable()
    {
        if (start)
        {
            PlaySound(_closeSound);
        }
    }

    /// <summary>
    /// OnDisable runs before OnDestroy, so the close sound still posts when the object is
    /// destroyed.
    /// </summary>
    void OnDestroy()
    {
        start = false;
    }

    private void PlaySound(string Name)
    {
        // Null means the name was empty at Start, so nothing is posted.
        if (Name != null)
        {
            AudioManager.Instance.PlaySound(Name);
        }
    }

}
