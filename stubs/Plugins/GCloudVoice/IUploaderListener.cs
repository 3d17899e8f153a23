// Stand-in for the GCloud voice SDK's upload listener (GCloudSDK.IUploaderListener): the SDK calls it when a
// recorded voice file has been uploaded or has failed to upload.
namespace GCloudSDK
{
    public abstract class IUploaderListener
    {
        public virtual void onUploadSuccess(string file, string url)
        {
        }

        public virtual void onUploadFailed(string file, string msg)
        {
        }
    }
}
