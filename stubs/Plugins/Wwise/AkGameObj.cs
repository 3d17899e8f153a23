// Stand-in for the Wwise Unity integration's AkGameObj (Audiokinetic): marks a GameObject as a sound emitter.
using UnityEngine;

public class AkGameObj : MonoBehaviour
{
	public bool isEnvironmentAware = true;
}
