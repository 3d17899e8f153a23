/// <summary>
/// 轻扫方向, 数值与 FingerGestures.SwipeDirection 相同 (UIFingerEventBridge 直接强转)
/// </summary>
public enum UISwipeDirection
{
    None = 0,
    Right = 1,
    Left = 2,
    Up = 4,
    Down = 8,
}
