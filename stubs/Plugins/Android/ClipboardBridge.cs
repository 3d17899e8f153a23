// Stand-in for the game's Java clipboard helper (com.norravel.utils.ClipboardBridge) behind
// TORVITRO.Service.ClipBoardBridgeAndroid: an in-memory clipboard; paste gives null while nothing was copied.
using UnityEngine;

[JavaClass("com.norravel.utils.ClipboardBridge")]
public static class ClipboardBridge
{
    static string s_text;

    public static void copy(string text)
    {
        s_text = text;
    }

    public static string paste()
    {
        return s_text;
    }
}
