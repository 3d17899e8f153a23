using UnityEngine;

/// <summary>
/// UI 模糊遮罩界面
/// </summary>
public class UIBlurMask : MonoBehaviour {

}
