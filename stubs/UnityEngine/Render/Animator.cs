// Stand-in for Unity's Animator: it keeps the parameters it is given (by name hash, as the engine
// does) and the state last asked to play on each layer; no animation is evaluated.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        readonly Dictionary<int, AnimatorStateInfo> m_States = new Dictionary<int, AnimatorStateInfo>();

        // The engine's hash of a state or parameter name (CRC-32 of its UTF-8 bytes).
        public static int StringToHash(string name)
        {
            return (int)Crc32.Compute(Encoding.UTF8.GetBytes(name ?? ""));
        }

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { m_Bools[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { bool v; return m_Bools.TryGetValue(id, out v) && v; }

        public void SetTrigger(int id) { m_Bools[id] = true; }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

        // Layer -1 means the first layer; a normalizedTime of -infinity keeps the state's time (0 here).
        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_States[layer < 0 ? 0 : layer] = new AnimatorStateInfo(StringToHash(stateName), float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info;
            return m_States.TryGetValue(layerIndex, out info) ? info : default(AnimatorStateInfo);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly int m_Hash;
        readonly float m_NormalizedTime;

        internal AnimatorStateInfo(int hash, float normalizedTime)
        {
            m_Hash = hash;
            m_NormalizedTime = normalizedTime;
        }

        public bool IsName(string name) { return Animator.StringToHash(name) == m_Hash; }
    }
}
