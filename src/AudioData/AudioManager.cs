using System.Collections.Generic;
using AutoGen;
using LTGame.Res;
using MainGame;
using UnityEngine;

namespace AudioData
{
    /// <summary>
    /// Plays the configured audio by id: one-shots on one shared source, looping audio on a source
    /// of its own. Nothing starts while music is off.
    /// </summary>
    public class AudioManager
    {
        /// <summary>
        /// Clip file of an audio id.
        /// </summary>
        private const string CLIP_PATH = "Assets/data/audio/{0}.mp3";

        private Dictionary<int, AudioStencil> _configs;
        private Dictionary<int, AudioClip> _clips = new Dictionary<int, AudioClip>();
        private Dictionary<int, AudioSource> _sources = new Dictionary<int, AudioSource>();
        private GameObject _audioObj;
        private AudioSource _oneShotSource;
        private bool _isMuted;

        public void InitConfig(AudioStencilConfig config)
        {
            _configs = new Dictionary<int, AudioStencil>();
            foreach (var audio in config.dataList) {
                _configs[audio.id] = audio;
            }
        }

        public void InitObj()
        {
            _audioObj = new GameObject("AudioManager");
            _oneShotSource = _audioObj.AddComponent<AudioSource>();
        }

        public void PreloadAudios(int[] ids)
        {
            foreach (var id in ids) {
                _GetClip(id);
            }
        }

        public void PlayOneShot(int id)
        {
            if (!GameManager.instance.isMusicOn) {
                return;
            }
            _oneShotSource.PlayOneShot(_GetClip(id));
        }

        /// <summary>
        /// Plays on the id's own source, looping when the config says so.
        /// </summary>
        public void PlayAudio(int id)
        {
            if (!GameManager.instance.isMusicOn) {
                return;
            }
            AudioSource source;
            if (!_sources.TryGetValue(id, out source)) {
                source = _audioObj.AddComponent<AudioSource>();
                source.clip = _GetClip(id);
                source.loop = _configs[id].loop == 1;
                source.mute = _isMuted;
                _sources[id] = source;
            }
            source.Play();
        }

        public void StopAudio(int id)
        {
            AudioSource source;
            if (_sources.TryGetValue(id, out source)) {
                source.Stop();
            }
        }

        /// <summary>
        /// Silences every source (while an ad shows) until RestoreAudio.
        /// </summary>
        public void MuteAudio()
        {
            _SetMute(true);
        }

        public void RestoreAudio()
        {
            _SetMute(false);
        }

        private void _SetMute(bool isMuted)
        {
            _isMuted = isMuted;
            _oneShotSource.mute = isMuted;
            foreach (var source in _sources.Values) {
                source.mute = isMuted;
            }
        }

        private AudioClip _GetClip(int id)
        {
            AudioClip clip;
            if (!_clips.TryGetValue(id, out clip)) {
                clip = LTABLoader.instance.LoadDataImmediate<AudioClip>(string.Format(CLIP_PATH, id));
                _clips[id] = clip;
            }
            return clip;
        }
    }
}
