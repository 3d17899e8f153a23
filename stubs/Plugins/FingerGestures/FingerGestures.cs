// Stand-in for FingerGestures (Asset Store gesture library): the manager object the game sets up
// with its input provider prefabs; the recognizers read the engine's Input through it.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public enum SwipeDirection
	{
		None = 0,
		Right = 1 << 0,
		Left = 1 << 1,
		Up = 1 << 2,
		Down = 1 << 3,
	}

	public static FingerGestures Instance { get; private set; }

	public FGMouseInputProvider mouseInputProviderPrefab;
	public FGTouchInputProvider touchInputProviderPrefab;

	/// <summary>Installs the provider for the platform (touch on a handheld player, mouse otherwise).</summary>
	public void Init()
	{
		Instance = this;
		bool touch = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
		FGInputProvider prefab = touch ? (FGInputProvider)touchInputProviderPrefab : mouseInputProviderPrefab;
		if (prefab != null)
		{
			FGInputProvider provider = Instantiate(prefab);
			provider.transform.SetParent(transform, false);
		}
	}

	/// <summary>Primary finger: the first touch if there is one, else the left mouse button.</summary>
	internal static bool GetPrimaryFinger(out Vector2 position)
	{
		if (Input.touchCount > 0)
		{
			Touch t = Input.GetTouch(0);
			position = t.position;
			return t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
		}
		position = Input.mousePosition;
		return Input.GetMouseButton(0);
	}
}
