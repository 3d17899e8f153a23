/*
 * Defines a service contract for copying text to the clipboard and pasting it back.
 */
using GG.ServiceFramework;

namespace TORVITRO.Service
{
    public interface IClipboard : IService
    {
        string Paste();
        void Copy(string content);
    }
}
