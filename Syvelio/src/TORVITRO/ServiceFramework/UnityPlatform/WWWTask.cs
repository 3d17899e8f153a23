using UnityEngine;
using GG.ServiceFramework;

namespace TORVITRO.ServiceFramework.UnityPlatform
{
    /// <summary>
    /// Downloads a URL once started; completes when the download is done, with the WWW as the Result
    /// (also on error, so callers read WWW.error).
    /// </summary>
    public class WWWTask : Task
    {
        private string mUrl = null;
        private WWW mWWW = null;

        public WWWTask(string pUrl)
        {
            this.mUrl = pUrl;
        }

        protected override void OnPulse()
        {
            if (this.mWWW == null)
            {
                this.mWWW = new WWW(this.mUrl);
            }
            if (this.mWWW.isDone)
            {
                this.Complete(this.mWWW);
            }
        }
    }
}
