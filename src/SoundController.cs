using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds. Each clip has its own AudioSource, and the list index is the clip
/// number. Nothing plays while SoundEnable is 0.
/// </summary>
public class SoundController : MonoSingleton<SoundController>
{
    [SerializeField]
    List<AudioSource> _audioSources;

    public void PlayClip(int id)
    {
        if (!IsSoundEnabled())
            return;

        _audioSources[id].Play();
    }

    public void PlayClip(int id, float volume)
    {
        if (!IsSoundEnabled())
            return;

        _audioSources[id].volume = volume;
        _audioSources[id].Play();
    }

    /// <summary>
    /// Unlike PlayClip, does not restart a clip that is still playing; the new sound overlaps it.
    /// </summary>
    public void PlayOneShotClip(int id)
    {
        if (!IsSoundEnabled())
            return;

        _audioSources[id].PlayOneShot(_audioSources[id].clip);
    }

    public void PlayOneShotClip(int id, float volume)
    {
        if (!IsSoundEnabled())
            return;

        _audioSources[id].PlayOneShot(_audioSources[id].clip, volume);
    }

    public void SetAudioSourcePitch(int id, float pitch)
    {
        _audioSources[id].pitch = pitch;
    }

    /// <summary>
    /// Handler of the settings sound button: flips SoundEnable between 1 and 0 and saves it.
    /// </summary>
    public void OnSoundSwitch()
    {
        SavingData.SetData(SavingData.SOUND_ENABLE, IsSoundEnabled() ? 0 : 1);
    }

    bool IsSoundEnabled()
    {
        return SavingData.GetData(SavingData.SOUND_ENABLE) != 0;
    }
}
