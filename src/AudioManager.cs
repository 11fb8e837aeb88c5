using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays every effect through one shared AudioSource, moving it to the hit point before each
/// one-shot.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioManager : Singleton<AudioManager>
{
    public enum SoundType
    {
        BrickImpact,
        PaddleImpact,
        ElementalBreak,
        TopWallImpact,
        SideWallImpact,
        BottomWallImpact
    }

    public List<SoundType> SoundTypes;
    public List<AudioClip> SoundClips;

    private AudioSource _sourceComponent;

    /// <summary>
    /// Dictionary containing the different sound types
    /// </summary>
    private Dictionary<SoundType, AudioClip> _soundDict = new Dictionary<SoundType, AudioClip>();


    /// <summary>
    /// Initialises the audio manager
    /// </summary>
    private void Init()
    {
        // Lazy setup runs once, on the first PlaySound, so the lists must be filled in the
        // inspector before any sound plays.
        if (_sourceComponent == null)
        {
            _sourceComponent = GetComponent<AudioSource>();

            // Only warns; if SoundClips is shorter than SoundTypes the loop below throws an index
            // error.
            if (SoundTypes.Count != SoundClips.Count)
            {
                Debug.LogWarning("Sound clips and sound types do not match length.");
            }

            // Create dictionary
            for (int i = 0; i < SoundTypes.Count; i++)
            {
                // A duplicate SoundType in the list throws here, since Dictionary.Add rejects
                // repeated keys.
                _soundDict.Add(SoundTypes[i], SoundClips[i]);
            }
        }
    }


    /// <summary>
    /// Plays a sound at a location
    /// </summary>
    /// <param name="soundType">The sound to play</param>
    /// <param name="position">The world position of the sound source</param>
    /// <param name="volume">The volume of the sound</param>
    public void PlaySound(SoundType soundType, Vector3 position, float volume)
    {
        Init();

        // If the dictionary does not contain the element, post an error
        if (_soundDict.ContainsKey(soundType))
        {
            // Move the source to the position and play the sound
            transform.position = position;
            _sourceComponent.PlayOneShot(_soundDict[soundType], volume);
        }
        else
        {
            // A missing clip is logged and skipped, so the game carries on silently.
            Debug.LogErrorFormat("Sound clip {0} was not found", soundType);
        }
    }


}
