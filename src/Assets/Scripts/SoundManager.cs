using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Plays the game's sounds on one audio source and keeps the context the player is in. The
    /// sound art is absent: each sound is a blank clip named after it.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        private static SoundManager _instance;

        private readonly Dictionary<GameSound, AudioClip> _clips = new Dictionary<GameSound, AudioClip>();
        private AudioSource _audioSource;

        public static SoundManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("SoundManager").AddComponent<SoundManager>();
                }
                return _instance;
            }
        }

        public ContextState ContextState { get; private set; }

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            _audioSource = gameObject.AddComponent<AudioSource>();
        }

        public void PlaySound(GameSound sound)
        {
            AudioClip clip;
            if (!_clips.TryGetValue(sound, out clip))
            {
                clip = AudioClip.Create(sound.ToString(), 1, 1, 44100, false);
                _clips[sound] = clip;
            }
            _audioSource.PlayOneShot(clip);
        }

        public void SetContextState(ContextState state)
        {
            ContextState = state;
        }

        public void SetInitalValues()
        {
            _audioSource.volume = 1f;
            _audioSource.mute = false;
        }
    }
}
