// Stand-in for Unity's audio: clips have a length, sources play them (a clip that does not
// loop stops after its length, in unscaled time). Nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;

        bool _playing, _paused;
        float _time;

        public bool isPlaying { get { return _playing && !_paused; } }

        public void Play() { _playing = clip != null; _paused = false; _time = 0; }
        public void Stop() { _playing = false; _paused = false; }
        public void Pause() { _paused = _playing; }
        public void UnPause() { _paused = false; }

        internal void Advance(float seconds)
        {
            if (!isPlaying || loop) return;
            _time += seconds * System.Math.Abs(pitch);
            if (_time >= clip.length) _playing = false;
        }
    }
}
