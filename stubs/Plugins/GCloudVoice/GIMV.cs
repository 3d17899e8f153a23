// Stand-in for the GCloud voice plugin's GIMV (the voice messaging front end): only the log switch and the
// info of the voice file last recorded, which the upload listener fills in.
public class GIMV : SingletonForMono<GIMV>
{
    public bool isLog;

    private readonly RecordVoiceFileInfo recordVoiceFileInfo = new RecordVoiceFileInfo();

    public RecordVoiceFileInfo GetRecordVoiceFileInfo()
    {
        return recordVoiceFileInfo;
    }
}
