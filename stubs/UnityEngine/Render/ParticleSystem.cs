// Stand-in for Unity's ParticleSystem: the settings the game changes, kept as set; nothing is emitted.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        // Seconds a particle lives (the engine's default is 5).
        public float startLifetime { get; set; } = 5f;
    }
}
