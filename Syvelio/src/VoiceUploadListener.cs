/// <summary>
/// Receives results from the voice SDK uploader. On success it stores the file and URL in GIMV's
/// record voice file info. It then calls Lua ChatManager.OnRecordCompleteWhithOutConvertToWords
/// with that info's file, URL and time, so Lua gets the stored values rather than the raw
/// arguments. On failure it records the error and passes only the message to
/// ChatManager.OnUploadFail. Logging follows GIMV's isLog flag.
/// </summary>
internal class VoiceUploadListener : GCloudSDK.IUploaderListener
{
	public VoiceUploadListener() {}

	public override void onUploadSuccess(string file, string url)
	{
        if (SingletonForMono<GIMV>.Instance.isLog)
        {
            UnityEngine.Debug.Log(string.Format("OnUploadSuccess,file:{0},url{1}", file, url));
        }


        SingletonForMono<GIMV>.Instance.GetRecordVoiceFileInfo().OnUploadSuccess(file, url);        

        //不转语音
        Syvelio.Common.TSingleton<LuaManager>.Instance.CallFunction("ChatManager.OnRecordCompleteWhithOutConvertToWords", 
            new object[] { SingletonForMono<GIMV>.Instance.GetRecordVoiceFileInfo().GetFile(), SingletonForMono<GIMV>.Instance.GetRecordVoiceFileInfo().GetUrl(), SingletonForMono<GIMV>.Instance.GetRecordVoiceFileInfo().GetTime() });
	}

	public override void onUploadFailed(string file, string msg)
	{     
        if (SingletonForMono<GIMV>.Instance.isLog)
        {
            UnityEngine.Debug.Log(string.Format("onUploadFailed,file:{0},error:{1}", file, msg));
        }
        
        SingletonForMono<GIMV>.Instance.GetRecordVoiceFileInfo().OnUploadFail(file, msg);
        Syvelio.Common.TSingleton<LuaManager>.Instance.CallFunction("ChatManager.OnUploadFail", new object[] { msg });
	}
}
