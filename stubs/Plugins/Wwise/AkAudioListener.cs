// Stand-in for the Wwise Unity integration's AkAudioListener (Audiokinetic): marks a GameObject as a listener.
using UnityEngine;

public class AkAudioListener : MonoBehaviour
{
	public int listenerId = 0;
}
