// Stand-in for Unity's AudioSource, ParticleSystem and SpriteRenderer: they keep their state; nothing is heard or drawn.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool mute;
        bool mIsPlaying;

        public bool isPlaying => mIsPlaying;

        public void Play() => mIsPlaying = true;

        public void Stop() => mIsPlaying = false;

        public void Pause() => mIsPlaying = false;
    }

    public class ParticleSystem : Component
    {
        bool mIsPlaying;

        public bool isPlaying => mIsPlaying;

        public void Play() => mIsPlaying = true;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }
}
