/*
 * Exposes clipboard copy and paste as a service, forwarding both to the platform bridge chosen by
 * ClipBoardBridge.Instance.
 */
using UnityEngine;
using GG.ServiceFramework;

namespace TORVITRO.Service
{
    public class ClipBoard : IClipboard
    {
        public string Id { get { return "com.norravel.ggservice.clipboard"; } }

        public void Run(IServiceRunner pRunner)
        {
            // A missing ServiceCenter throws before pRunner.Ready, so the runner is never told
            // this service started.
            ServiceCenter sc = Object.FindObjectOfType<ServiceCenter>();
            if (null == sc)
            {
                throw new MissingComponentException("ServiceCenter");
            }
            pRunner.Ready();
        }
        public void Pulse(float pDelta) { }
        public void Terminate() { }
        
        public string Paste()
        {
            return ClipBoardBridge.Instance.Paste();
        }
        public void Copy(string content)
        {
            ClipBoardBridge.Instance.Copy(content);
        }
    }
}
