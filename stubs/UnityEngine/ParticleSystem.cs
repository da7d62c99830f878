// Stand-in for the Unity engine: ParticleSystem, a plain particle component that keeps its settings and plays for its duration.
namespace UnityEngine
{
    public partial class ParticleSystem : Component
    {
        float playedAt_ = float.NegativeInfinity;

        public float duration { get; set; } = 1f;
        public float startLifetime { get; set; } = 1f;
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public bool isPlaying { get { return Time.time < playedAt_ + duration + startLifetime; } }

        public void Play(bool withChildren = true) { playedAt_ = Time.time; }
        public void Stop() { playedAt_ = float.NegativeInfinity; }
        public void Pause() { }
        public void Clear() { }
    }
}
