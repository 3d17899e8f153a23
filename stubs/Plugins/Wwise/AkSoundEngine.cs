// Stand-in for the Wwise sound engine (Audiokinetic AkSoundEngine): plays nothing; it records what is
// posted, the states, RTPC values, registrations and positions, and ends each posted event on the
// next frame (there is no audio, so it has no length), calling back AK_EndOfEvent when asked to.
using System.Collections.Generic;
using UnityEngine;

public static class AkSoundEngine
{
	public class PostedEvent
	{
		public string Name;
		public GameObject GameObject;
	}

	public class EventAction
	{
		public string Name;
		public AkActionOnEventType Action;
		public GameObject GameObject;
	}

	public static readonly List<PostedEvent> Posted = new List<PostedEvent>();
	public static readonly List<EventAction> Actions = new List<EventAction>();
	public static readonly Dictionary<string, string> States = new Dictionary<string, string>();
	public static readonly Dictionary<string, float> RTPCValues = new Dictionary<string, float>();
	public static readonly Dictionary<GameObject, string> Registered = new Dictionary<GameObject, string>();
	public static readonly Dictionary<GameObject, AkGameObjPositionData> Positions = new Dictionary<GameObject, AkGameObjPositionData>();

	static uint s_NextPlayingId = 1;

	public static uint PostEvent(string in_pszEventName, GameObject in_gameObjectID)
	{
		return PostEvent(in_pszEventName, in_gameObjectID, 0, null, null);
	}

	public static uint PostEvent(string in_pszEventName, GameObject in_gameObjectID, uint in_uFlags, AkCallbackManager.EventCallback in_pfnCallback, object in_pCookie)
	{
		uint playingId = s_NextPlayingId++;
		Posted.Add(new PostedEvent { Name = in_pszEventName, GameObject = in_gameObjectID });
		if (in_pfnCallback != null && (in_uFlags & (uint)AkCallbackType.AK_EndOfEvent) != 0)
		{
			EngineHost.Post(() => in_pfnCallback(in_pCookie, AkCallbackType.AK_EndOfEvent, null));
		}
		return playingId;
	}

	/// <summary>
	/// The transition duration and fade curve are ignored, so the action is only recorded; Wwise
	/// stops, pauses or resumes the event's sounds with a fade of that many milliseconds.
	/// </summary>
	public static AKRESULT ExecuteActionOnEvent(string in_pszEventName, AkActionOnEventType in_ActionType, GameObject in_gameObjectID, int in_uTransitionDuration, AkCurveInterpolation in_eFadeCurve)
	{
		Actions.Add(new EventAction { Name = in_pszEventName, Action = in_ActionType, GameObject = in_gameObjectID });
		return AKRESULT.AK_Success;
	}

	public static AKRESULT SetState(string in_pszStateGroup, string in_pszState)
	{
		States[in_pszStateGroup] = in_pszState;
		return AKRESULT.AK_Success;
	}

	public static AKRESULT SetRTPCValue(string in_pszRtpcName, float in_value)
	{
		RTPCValues[in_pszRtpcName] = in_value;
		return AKRESULT.AK_Success;
	}

	/// <summary>
	/// The listener mask is ignored; only the name is kept.
	/// </summary>
	public static AKRESULT RegisterGameObj(GameObject in_gameObjectID, string in_pszObjName, uint in_uListenerMask)
	{
		Registered[in_gameObjectID] = in_pszObjName;
		return AKRESULT.AK_Success;
	}

	public static AKRESULT UnregisterGameObj(GameObject in_gameObjectID)
	{
		Registered.Remove(in_gameObjectID);
		Positions.Remove(in_gameObjectID);
		return AKRESULT.AK_Success;
	}

	public static AKRESULT SetObjectPosition(GameObject in_GameObjectID, float PosX, float PosY, float PosZ, float OrientationX, float OrientationY, float OrientationZ)
	{
		Positions[in_GameObjectID] = new AkGameObjPositionData { position = new Vector3(PosX, PosY, PosZ), forward = new Vector3(OrientationX, OrientationY, OrientationZ) };
		return AKRESULT.AK_Success;
	}

	public static void MuteBackgroundMusic(bool in_bMute)
	{
	}

	/// <summary>
	/// Suspend and WakeupFromSuspend only report success here, while Wwise halts and restarts its
	/// audio rendering.
	/// </summary>
	public static AKRESULT Suspend()
	{
		return AKRESULT.AK_Success;
	}

	public static AKRESULT WakeupFromSuspend()
	{
		return AKRESULT.AK_Success;
	}

	/// <summary>Forgets everything recorded (tests start clean).</summary>
	public static void Reset()
	{
		Posted.Clear();
		Actions.Clear();
		States.Clear();
		RTPCValues.Clear();
		Registered.Clear();
		Positions.Clear();
	}
}
