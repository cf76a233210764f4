using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// The game's music and sound effects. Odin serializes the dictionaries, which Unity cannot.
/// </summary>
public class AudioAsset : SerializedScriptableObject
{
    public Dictionary<AudioController.BackgroundMusicType, AudioClip> BackgroundMusicDictionary = new Dictionary<AudioController.BackgroundMusicType, AudioClip>();

    public Dictionary<AudioController.SoundEffectType, SoundEffectData> SoundEffectDictionary = new Dictionary<AudioController.SoundEffectType, SoundEffectData>();
}
