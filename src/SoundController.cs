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

    [SerializeField]
    UIToggle _soundToggle;

    void Start()
    {
        _soundToggle.value = IsSoundEnabled();
    }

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
    /// Handler of the settings sound button: saves the toggle's state as SoundEnable 1 or 0.
    /// </summary>
    public void OnSoundSwitch()
    {
        SavingData.SetData(SavingData.SOUND_ENABLE, _soundToggle.value ? 1 : 0);
    }

    bool IsSoundEnabled()
    {
        return SavingData.GetData(SavingData.SOUND_ENABLE) != 0;
    }
}
