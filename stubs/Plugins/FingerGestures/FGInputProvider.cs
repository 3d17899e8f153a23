// Stand-in for FingerGestures' input provider base (Asset Store gesture library).
using UnityEngine;

public abstract class FGInputProvider : MonoBehaviour
{
}
