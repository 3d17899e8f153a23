/*
 * On Start, replaces the required Text's content once with LocalizationManager's string for tid;
 * an empty tid leaves the text as authored.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/LangText", 2)]
[RequireComponent(typeof(Text))]
public class UILangText : MonoBehaviour
{
    [SerializeField]
    public string tid=string.Empty;
    private bool init;

    void Start()
    {
        if (!init && !string.IsNullOrEmpty(tid))
        {
            Text txt= GetComponent<Text>();
            txt.text = LocalizationManager.Instance.GetText(tid);
            init = true;
        }
    }

}
