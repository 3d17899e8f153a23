// Stand-in for the Wwise Unity integration's AkGameObjPositionData (Audiokinetic): last position sent for an emitter.
using UnityEngine;

public class AkGameObjPositionData
{
	public Vector3 position;
	public Vector3 forward;
}
