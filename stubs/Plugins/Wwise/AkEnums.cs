// Stand-in for the Wwise Unity integration's enums (Audiokinetic): the values the game uses.
public enum AKRESULT
{
	AK_NotImplemented = 0,
	AK_Success = 1,
	AK_Fail = 2,
}

public enum AkCallbackType
{
	AK_EndOfEvent = 0x0001,
}

public enum AkActionOnEventType
{
	AkActionOnEventType_Stop = 0,
	AkActionOnEventType_Pause = 1,
	AkActionOnEventType_Resume = 2,
}

public enum AkCurveInterpolation
{
	AkCurveInterpolation_Linear = 4,
}
