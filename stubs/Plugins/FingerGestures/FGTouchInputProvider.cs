// Stand-in for FingerGestures' touch input provider (Asset Store gesture library).
public class FGTouchInputProvider : FGInputProvider
{
}
