/*
 * Reaches the Android clipboard by calling static paste and copy methods on a Java class, creating
 * and disposing the class handle on each call.
 */
using TORVITRO.ServiceFramework;
using UnityEngine;
namespace TORVITRO.Service
{
    public class ClipBoardBridgeAndroid : ClipBoardBridge
    {
        public override string Paste()
        {
            string str = string.Empty;
            using (AndroidJavaClass clazz = new AndroidJavaClass("com.norravel.utils.ClipboardBridge"))
            {
                if (null != clazz)
                {
                    string result = clazz.CallStatic<string>("paste");        
                    // A null Java result leaves str empty, so this method returns an empty string
                    // rather than null.
                    if (null != result)
                    {
                        str = result;
                    }
                }
            }
            return str;
        }
        public override void Copy(string content)
        {
            // Null or empty content never reaches Java, so the clipboard keeps its previous text.
            if (string.IsNullOrEmpty(content))
                return;
            using (AndroidJavaClass clazz = new AndroidJavaClass("com.norravel.utils.ClipboardBridge"))
            {
                if (null != clazz)
                    clazz.CallStatic("copy", content);
            }

        }
    }
}
