// Stand-in for the GCloud voice plugin's record of one recorded voice file: its local file, the url it was
// uploaded to (or the upload error) and its length in seconds (the recorder is not stood in, so 0).
public class RecordVoiceFileInfo
{
    private string file = string.Empty;
    private string url = string.Empty;
    private string error = string.Empty;
    private int time;

    public void OnUploadSuccess(string file, string url)
    {
        this.file = file;
        this.url = url;
        error = string.Empty;
    }

    public void OnUploadFail(string file, string msg)
    {
        this.file = file;
        url = string.Empty;
        error = msg;
    }

    public string GetFile()
    {
        return file;
    }

    public string GetUrl()
    {
        return url;
    }

    public int GetTime()
    {
        return time;
    }
}
