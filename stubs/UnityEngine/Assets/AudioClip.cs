// Stand-in for Unity's AudioClip: a blank, silent clip (the game's sound goes through Wwise; WWW.audioClip and
// audio files in bundles give this placeholder).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }
    }
}
