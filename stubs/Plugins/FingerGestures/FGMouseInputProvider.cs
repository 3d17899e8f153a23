// Stand-in for FingerGestures' mouse input provider (Asset Store gesture library).
public class FGMouseInputProvider : FGInputProvider
{
}
