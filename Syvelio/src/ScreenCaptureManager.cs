/*
 * Declares a MonoBehaviour component with no fields or methods, so attaching it changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using ICSharpCode.SharpZipLib.Zip;
public class ScreenCaptureManager : MonoBehaviour
{

}
