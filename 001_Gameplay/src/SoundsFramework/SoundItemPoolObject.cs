/*
 * Plays one pooled sound. Play subscribes to the manager's control events, fetches the clip,
 * routes the AudioSource to the mixer group named after its sound group and starts playback. While
 * active, it reacts to stop, volume and group-state events that match its group, key or tag.
 * Output volume is a 0..1 factor times the entry's base volume, and fades tween that factor with
 * DOTween. ReleaseObject unsubscribes, cancels coroutines and tweens, and returns the object to
 * the manager's pool, whether playback ended, a stop fade finished or no clip was found.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace SoundsFramework
{
    public class SoundItemPoolObject : MonoBehaviour
    {
        [Inject] private readonly SoundManager _soundManager = null;

        [SerializeField] private AudioSource _audioSource = null;

        private Action _callback = null;
        /// <summary>
        /// The entry's base volume, which every factor passed to SetVolume is multiplied by.
        /// </summary>
        private float _volume;

        public string SoundKey { get; private set; }
        public string SoundTag { get; private set; }
        public SoundGroup SoundGroup { get; private set; }
        public bool DontDestroyOnLoad { get; private set; }
        public float ClipLength => _audioSource.clip.length;

        public SoundItemPoolObject Play(SoundItem soundItem, SoundGroup soundGroup, string tag, bool isLoop, bool dontDestroyOnLoad, Action callback = null)
        {
            // Subscribing here and removing the handlers in ReleaseObject means only sounds
            // currently playing react to manager events.
            _soundManager.OnStopAllSounds += StopAllSoundsHandler;
            _soundManager.OnStopSoundGroup += StopSoundGroupHandler;
            _soundManager.OnStopSound += StopSoundHandler;
            _soundManager.OnChangeSoundGroupState += ChangeSoundGroupStateHandler;
            _soundManager.OnChangeSoundVolume += ChangeSoundVolumeHandler;

            SoundKey = soundItem.SoundId;
            SoundGroup = soundGroup;
            SoundTag = tag;
            _volume = soundItem.Volume;
            _callback = callback;

            AudioClip clip = _soundManager.GetClip(soundItem.SoundId);
            if (clip != null)
            {
                // Uses the first mixer group whose path matches the group name, for example
                // "Music"; the index requires at least one match.
                _audioSource.outputAudioMixerGroup = _soundManager.MasterMixer.FindMatchingGroups(soundGroup.ToString())[0];
                _audioSource.clip = clip;
                _audioSource.loop = isLoop;
                DontDestroyOnLoad = dontDestroyOnLoad;
                
                // Starts at full factor. A disabled group is still silenced, because its mixer
                // parameter sits at -80 dB.
                SetVolume(1f);
                
                // Looping sounds get no end coroutine, so their callback never fires.
                if (!isLoop)
                {
                    StartCoroutine(EndSound(clip.length));
                }
                
                _audioSource.Play(); 
            }
            else
            {
                Debug.LogFormat("Start sound with null clip: {0}", soundItem.SoundId);
                ReleaseObject();
            }

            return this;
        }

        /// <summary>
        /// Example: factor 0.5 with base volume 0.8 gives 0.4. Factors outside 0..1 are clamped
        /// first.
        /// </summary>
        private void SetVolume(float volume)
        {
            _audioSource.volume = Mathf.Clamp01(volume) * _volume;
        }
        
        private void Stop(float time)
        {
            // Fades the factor from its current value (volume divided by base) to zero. Negative
            // times are clamped to zero. SetTarget lets DOKill in ReleaseObject cancel the fade.
            DOTween.To(() => _audioSource.volume / _volume,SetVolume, 0f, Mathf.Clamp(time, 0f, float.MaxValue))
                .SetTarget(this).OnComplete(() =>
                {
                    _audioSource.Stop();
                    ReleaseObject();
                });
        }
        
        /// <summary>
        /// Waits the clip length, then polls every frame until the source stops, so playback that
        /// runs past that length still finishes before the callback fires.
        /// </summary>
        private IEnumerator EndSound(float clipLength)
        {
            yield return new WaitForSeconds(clipLength);
            
            while (_audioSource.isPlaying)
            {
                yield return new WaitForEndOfFrame();
            }

            _callback?.Invoke();
            ReleaseObject();
        }

        /// <summary>
        /// Handlers are removed first so no later event reaches a released object. The callback is
        /// cleared so sounds that were stopped never invoke it. The end coroutine and tweens are
        /// cancelled before the pool takes the object back.
        /// </summary>
        public void ReleaseObject()
        {
            _soundManager.OnStopAllSounds -= StopAllSoundsHandler;
            _soundManager.OnStopSoundGroup -= StopSoundGroupHandler;
            _soundManager.OnStopSound -= StopSoundHandler;
            _soundManager.OnChangeSoundGroupState -= ChangeSoundGroupStateHandler;
            _soundManager.OnChangeSoundVolume -= ChangeSoundVolumeHandler;

            _callback = null;
            _audioSource.clip = null;
            
            StopAllCoroutines();
            this.DOKill();
            _soundManager.ReleaseSound(this);
        }

        private void StopAllSoundsHandler()
        {
            Stop(0f);
        }

        private void StopSoundGroupHandler(SoundGroup soundGroup)
        {
            if (SoundGroup == soundGroup)
            {
                Stop(0f);
            }
        }

        private void StopSoundHandler(SoundKeyType keyType, string key, float time)
        {
            // The key type chooses whether the event's key is compared with this sound's key or
            // with its tag.
            if ((keyType == SoundKeyType.key && key == SoundKey) || (keyType == SoundKeyType.tag && key == SoundTag))
            {
                Stop(time);
            }
        }

        private void ChangeSoundGroupStateHandler(SoundGroup soundGroup, bool state)
        {
            if (SoundGroup == soundGroup)
            {
                // Sets the factor straight to 1 or 0 with no fade.
                SetVolume(state ? 1f : 0f);
            }
        }

        private void ChangeSoundVolumeHandler(SoundKeyType keyType, string key, float volume, float time)
        {
            if ((keyType == SoundKeyType.key && key == SoundKey) || (keyType == SoundKeyType.tag && key == SoundTag))
            {
                // Zero time applies the factor at once; any other time tweens from the current
                // factor to the target.
                if (time == 0f)
                {
                    SetVolume(volume);
                }
                else
                {
                    DOTween.To(() => _audioSource.volume / _volume,SetVolume, volume, time).SetTarget(this);
                }
            }
        }
    }
}
