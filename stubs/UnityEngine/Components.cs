// Stand-in for the game engine's built-in components (UnityEngine): animator parameters, particle
// systems timed on the stand-in clock, renderers and materials, audio output, sprites. Nothing is
// drawn or heard; the audio source keeps the clips it played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        internal override void OnCloned()
        {
            _parameters = new Dictionary<string, object>(_parameters);
        }

        public void SetTrigger(string name)
        {
            _parameters[name] = true;
        }

        public void SetBool(string name, bool value)
        {
            _parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            object value;
            return _parameters.TryGetValue(name, out value) && (bool)value;
        }

        public void SetInteger(string name, int value)
        {
            _parameters[name] = value;
        }

        public int GetInteger(string name)
        {
            object value;
            return _parameters.TryGetValue(name, out value) ? (int)value : 0;
        }
    }

    /// <summary>
    /// Particles live for the system's duration after Play; a looping system lives until stopped.
    /// </summary>
    public class ParticleSystem : Component
    {
        private bool _playing;
        private float _startTime;

        public bool loop { get; set; }
        public float duration { get; set; } = 1f;

        public bool isPlaying
        {
            get { return _playing; }
        }

        public void Play()
        {
            Play(true);
        }

        public void Play(bool withChildren)
        {
            _playing = true;
            _startTime = Time.time;
        }

        public void Stop(bool withChildren)
        {
            _playing = false;
        }

        public bool IsAlive()
        {
            return _playing && (loop || Time.time < _startTime + duration);
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            _floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return _floats.TryGetValue(name, out value) ? value : 0f;
        }
    }

    public class Renderer : Component
    {
        private Material _material;

        /// <summary>
        /// Each renderer gets its own material the first time it is read.
        /// </summary>
        public Material material
        {
            get { return _material ?? (_material = new Material()); }
        }

        internal override void OnCloned()
        {
            _material = null;
        }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// What the stand-in audio output played, oldest first.
        /// </summary>
        public List<AudioClip> PlayedClips { get; private set; } = new List<AudioClip>();

        public float volume { get; set; } = 1f;
        public bool mute { get; set; }

        internal override void OnCloned()
        {
            PlayedClips = new List<AudioClip>();
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute)
                PlayedClips.Add(clip);
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }
}
