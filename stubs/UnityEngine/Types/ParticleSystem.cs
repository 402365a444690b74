// Stand-in for the Unity engine: ParticleSystem (keeps whether it plays; no particles are simulated).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        // A played system counts as alive for this long (Unity's default duration), as no particles are simulated.
        const float Lifetime = 5f;
        float playedAt;

        public bool isPlaying { get; private set; }

        public void Play(bool withChildren = true) { isPlaying = true; playedAt = Time.time; }
        public void Stop(bool withChildren = true) => isPlaying = false;
        public void Pause(bool withChildren = true) => isPlaying = false;
        public void Clear(bool withChildren = true) { }
        public bool IsAlive(bool withChildren = true) => isPlaying && Time.time - playedAt < Lifetime;
    }
}
