using DG.Tweening;
using UnityEngine;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Audio
{
    public class AudioPlayer : IAudioPlayer
    {
        private const string AudioPath = "Audio/{0}";
        private const float FadeTimeInSeconds = 1f;

        private Transform _audioContainer;
        private readonly System.Collections.Generic.Dictionary<string, AudioSource> _audioSources = new System.Collections.Generic.Dictionary<string, AudioSource>();

        [Inject]
        public ITimeUtil TimeUtil { get; set; }

        [PostConstruct]
        public void OnPostConstruct()
        {
            SetGlobalVolume (1);
            _audioContainer = GameObject.Find ("AudioContainer").transform;
        }

        public void PlayAudioLooped(string audioName)
        {
            if (HasAudioSourceWithClipName(audioName))
                return;

            var audioSource = CreateAudioSource(audioName);

            audioSource.loop = true;
            audioSource.clip = GetAudioClipByName(audioName);

            audioSource.Play();
            _audioSources.Add(audioName, audioSource);

            audioSource.volume = 0;
            audioSource.DOFade(1, FadeTimeInSeconds);
        }

        public void SetGlobalVolume (float volume)
        {
            AudioListener.volume = volume;
        }

        bool HasAudioSourceWithClipName (string audioName)
        {
            return _audioSources.ContainsKey (audioName);
        }

        AudioClip GetAudioClipByName(string audioName)
        {
            return Resources.Load<AudioClip>(string.Format(AudioPath, audioName));
        }

        AudioSource CreateAudioSource(string audioName)
        {
            var go = new GameObject("audio_" + audioName);
            go.transform.SetParent(_audioContainer);

            return go.AddComponent<AudioSource>();
        }
    }
}
