using UnityEngine;

/// <summary>
/// Full-screen alert effect on the UI camera; Lua turns it on and off through
/// uGUI_Init.EnableScreenAlert (the component's enabled flag is the whole switch).
/// </summary>
public class ScreenAlert : MonoBehaviour
{
}
