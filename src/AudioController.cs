/*
 * Keeps one persistent audio object that plays looping background music and short sound effects,
 * taking clips from AssetController.Instance.AudioAsset. Awake claims the static Instance, then
 * adds one AudioSource per background-music dictionary entry, so each BackgroundMusicType reaches
 * its own source by its enum value. Sound effects play through a small pool of extra sources grown
 * on demand. Music volume is set on each music source, while effect volume uses the global
 * listener volume, which music sources ignore.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioListener))]
[DisallowMultipleComponent]
public class AudioController : MonoBehaviour
{
    public static AudioController Instance;

    private AudioListener _audioListener;
    private AudioSource _backgroundMusicAudioSource;
    /// <summary>
    /// Indexed by the integer value of BackgroundMusicType, so dictionary size must exceed every
    /// enum value used; sized once in Awake.
    /// </summary>
    private List<AudioSource> _backgroundMusicAudioSourceList = new List<AudioSource>();
    /// <summary>
    /// Effect pool, grown by PlayOneShotSoundEffect up to ten sources and never shrunk.
    /// </summary>
    private readonly List<AudioSource> _soundEffectsAudioSourceList = new List<AudioSource>();
    private float _waitTimeSinceSceneLoad = 0.01f;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            // A duplicate destroys its whole GameObject and returns before adding sources or
            // starting music.
            Destroy(gameObject);
            return;
        }
        _audioListener = GetComponent<AudioListener>();
        _backgroundMusicAudioSource = _audioListener.gameObject.AddComponent<AudioSource>();
        // AssetController.Instance must already exist when this Awake runs, or this line throws.
        int backgroundMusicDictionaryCount = AssetController.Instance.AudioAsset.BackgroundMusicDictionary.Count;
        for (int index = 0; index < backgroundMusicDictionaryCount; index++)
        {
            AudioSource audioSource = _audioListener.gameObject.AddComponent<AudioSource>();
            _backgroundMusicAudioSourceList.Add(audioSource);
        }
        PlayBackgroundMusic(BackgroundMusicType.Default);
    }

    private void Start()
    {
    }

    public void PlayBackgroundMusic(BackgroundMusicType backgroundMusicType)
    {
        int musicToPlayIndex = (int)backgroundMusicType;
        // An already playing track is left alone, because Play would restart it from the
        // beginning.
        if (!_backgroundMusicAudioSourceList[musicToPlayIndex].isPlaying)
        {
            PlayMusic(AssetController.Instance.AudioAsset.BackgroundMusicDictionary[backgroundMusicType], musicToPlayIndex);
        }
    }
    
    public void PlayBackgroundMusicAndStopOthers(BackgroundMusicType backgroundMusicType)
    {
        // The requested track's own source is skipped here, so if it was playing it keeps its
        // position.
        StopAllBackgroundMusicExcept(backgroundMusicType);
        int musicToPlayIndex = (int)backgroundMusicType;
        if (!_backgroundMusicAudioSourceList[musicToPlayIndex].isPlaying)
        {
            PlayMusic(AssetController.Instance.AudioAsset.BackgroundMusicDictionary[backgroundMusicType], musicToPlayIndex);
        }
    }

    public void StopBackgroundMusic(BackgroundMusicType backgroundMusicType)
    {
        int musicToPlayIndex = (int)backgroundMusicType;
        _backgroundMusicAudioSourceList[musicToPlayIndex].Stop();
    }

    public void StopAllBackgroundMusic()
    {
        for (int index = 0; index < _backgroundMusicAudioSourceList.Count; index++)
        {
            if (_backgroundMusicAudioSourceList[index].isPlaying)
            {
                _backgroundMusicAudioSourceList[index].Stop();
            }
        }
    }

    public void StopAllBackgroundMusicExcept(BackgroundMusicType backgroundMusicType)
    {
        for (int index = 0; index < _backgroundMusicAudioSourceList.Count; index++)
        {
            if (index != (int)backgroundMusicType && _backgroundMusicAudioSourceList[index].isPlaying)
            {
                _backgroundMusicAudioSourceList[index].Stop();
            }
        }
    }

    public void PlaySoundEffect(SoundEffectType soundEffectType)
    {
        PlayOneShotSoundEffect(AssetController.Instance.AudioAsset.SoundEffectDictionary[soundEffectType]);
    }

    public void SetBackgroundMusicVolume(float volume)
    {
        // Volume is raised to the power e, so low inputs drop off fast: 0.5 becomes about 0.15,
        // while 0 and 1 map to themselves.
        float newVolume = (float)Math.Pow(volume, Math.E);
        for (int index = 0; index < _backgroundMusicAudioSourceList.Count; index++)
        {
            _backgroundMusicAudioSourceList[index].volume = newVolume;
        }
    }

    public void SetSoundEffectsVolume(float volume)
    {
        float newVolume = (float)Math.Pow(volume, Math.E);
        // Scales the effect sources; music sources set ignoreListenerVolume in PlayMusic and are
        // unaffected.
        AudioListener.volume = newVolume;
    }

    public bool IsBackgroundMusicPlaying()
    {
        // PlayMusic plays on the per-track sources, so any of them playing counts.
        return _backgroundMusicAudioSourceList.Exists(audioSource => audioSource.isPlaying);
    }

    private void PlayMusic(AudioClip playAudioClip, int audioSourceIndex)
    {
        _backgroundMusicAudioSourceList[audioSourceIndex].rolloffMode = AudioRolloffMode.Linear;
        _backgroundMusicAudioSourceList[audioSourceIndex].loop = true;
        _backgroundMusicAudioSourceList[audioSourceIndex].clip = playAudioClip;
        _backgroundMusicAudioSourceList[audioSourceIndex].ignoreListenerVolume = true;
        _backgroundMusicAudioSourceList[audioSourceIndex].playOnAwake = false;
        _backgroundMusicAudioSourceList[audioSourceIndex].Play();
    }

    private void PlayOneShotSoundEffect(SoundEffectData soundEffectData)
    {
        if (Time.timeSinceLevelLoad < _waitTimeSinceSceneLoad)
        {
            return; //Delays the start of playing these sound effects until after a certain amount of time has passed since the scene was loaded
        }

        bool hasPlayed = false;
        // Reuses the first idle pooled source, setting the effect's own volume before playing.
        if (_soundEffectsAudioSourceList.Count > 0)
        {
            for (int index = 0; index < _soundEffectsAudioSourceList.Count; index++)
            {
                if (!_soundEffectsAudioSourceList[index].isPlaying)
                {
                    _soundEffectsAudioSourceList[index].volume = soundEffectData.Volume;
                    _soundEffectsAudioSourceList[index].PlayOneShot(soundEffectData.AudioClip);
                    hasPlayed = true;
                    break;
                }
            }
        }
        // With no idle source, a new one is added while the pool holds fewer than ten; once ten
        // are busy the effect is dropped.
        if (!hasPlayed && _soundEffectsAudioSourceList.Count < 10)
        {
            AudioSource newAudioSource = _audioListener.gameObject.AddComponent<AudioSource>();
            newAudioSource.rolloffMode = AudioRolloffMode.Linear;
            newAudioSource.playOnAwake = false;
            newAudioSource.volume = soundEffectData.Volume;
            newAudioSource.PlayOneShot(soundEffectData.AudioClip);
            _soundEffectsAudioSourceList.Add(newAudioSource);
        }
    }

    public enum BackgroundMusicType
    {
        Default,
    }

    public enum SoundEffectType
    {
        ButtonClick,
        TakePiece,
        Move,
        Victory,
        Defeat,
    }
}

/// <summary>
/// Volume is what the effect source is set to before playing the clip; the Inspector limits it to
/// 0–1.
/// </summary>
[Serializable]
public class SoundEffectData
{
    public AudioClip AudioClip;
    [Range(0f, 1f)]
    public float Volume = 1;
}
