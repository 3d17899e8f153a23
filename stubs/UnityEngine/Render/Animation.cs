// Stand-in for Unity's Animation (legacy): it keeps which clip was last asked to play and whether it
// is playing; no animation is evaluated.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        string m_Playing;
        bool m_IsPlaying;

        public bool isPlaying { get { return m_IsPlaying; } }

        public bool IsPlaying(string name) { return m_IsPlaying && m_Playing == name; }

        // Plays the default clip (no name here).
        public bool Play()
        {
            m_Playing = null;
            m_IsPlaying = true;
            return true;
        }

        public bool Play(string animation)
        {
            m_Playing = animation;
            m_IsPlaying = true;
            return true;
        }

        public void Stop()
        {
            m_IsPlaying = false;
        }
    }
}
