/*
 * Sends sound settings and playback to one shared audio manager that is created on first access to
 * Instance. UpdateResetAudioParam copies volume and mute from Player, and the other methods pass
 * single values through.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static DRAVOLIN.Frame.Audio.IAudioManager _Instance;

    private AudioController m_AudioController;

    public static DRAVOLIN.Frame.Audio.IAudioManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new DRAVOLIN.Frame.Audio.SolbeVanAudioManagerNor();
            }
            return _Instance;
        }
    }

    #region 缓存音频

    #region update
    public void UpdateResetAudioParam()
    {
  
        Instance.Volume_Sound = Player.Instance.m_Sound;
        Instance.Volume_Music = Player.Instance.m_Music;
        // Any m_bMute value above zero counts as muted.
        Instance.Mute = Player.Instance.m_bMute > 0 ? true : false;
    }


    public void PlayEffectSound(string path)
    {
		Instance.PlaySound(path);
    }

    public void PlayBackground(string sound)
    {
    }

    public void StopSound(bool bEffect)
    {
    }

    public void Mute(bool bMute)
    {
		Instance.Mute = bMute;
    }

    public void SetVolumeSound(float value, bool bIsSound)
    {
        // True sets the effect volume; false sets the music volume.
        if (bIsSound)
        {
            Instance.Volume_Sound = value;
        }
        else
        {
            Instance.Volume_Music = value;
        }
    }
    #endregion

    #endregion
}
