/*
 * A singleton wrapper around the AudioController on the same GameObject, which subAO finds once
 * and caches. Awake stops before base.Awake when no AudioObjectPrefab is set, and only warns when
 * the controller is not additional or does not unload clips on destroy. Playback calls go to
 * AudioController's static API. The music and effect variants of SetVolume and SetMute both route
 * to one shared call, so they cannot be set separately.
 */
using UnityEngine;

// 挂载到这个脚本AudioController脚本的同级下
//支持背景音乐、音效、音乐列表等
[RequireComponent(typeof(AudioController))]
public class SubAudioController : SingletonMonoBehaviour<SubAudioController>
{
	private AudioController _subAO;
	public AudioController subAO
	{
		get
		{
			if (_subAO == null)
			{
				_subAO = GetComponent<AudioController>();
			}
			return _subAO;
		}
	}

	protected override void Awake()
	{
		// Returning here skips base.Awake entirely, so singleton setup in the base class does not
		// run for this object.
		if (subAO.AudioObjectPrefab == null)
		{
			Debug.LogError ("<color=red>[Error]是的，错误就是没有设置AudioObjectPrefab</color>");
			return;
		}

		base.Awake ();
		if (!subAO.isAdditionalAudioController)
		{
			Debug.LogWarning("<color=orange>[Warning]</color>---注意！此AudioController没有设置为Additional", this);
		}
		if(!subAO.UnloadAudioClipsOnDestroy)
		{
			Debug.LogWarning("<color=orange>[Warning]</color>---同时建议设置 unload audio on destroy", this);
		}
	}

	//目前仅仅支持播放一个，播放第二个会替换第一个
	public virtual void PlayMusic(string strId)
	{
		AudioController.PlayMusic(strId);
	}

	//可以播放一个以上的音效
	public virtual void PlaySFX(string strId)
	{
		AudioController.Play(strId);
	}

	//播放音乐列表
	public virtual void PlayMusicList()
	{
		//自动按照顺序播放下一个
		AudioController.PlayMusicPlaylist (subAO);
	}
	//停止音乐
	public virtual void StopMusic(bool bImmediate)
	{
		// Passes 0 when bImmediate is true, otherwise 2, as the stop value for subAO's music.
		AudioController.StopMusic (subAO, bImmediate? 0 : 2);
	}

	//暂停音乐
	public virtual void PauseMusic(bool bPause)
	{
		if (bPause)
		{
			AudioController.PauseMusic(subAO, 0f);
		}
		else
		{
			AudioController.UnpauseMusic(0f);
		}
	}

	//设置音量
	public virtual void SetVolume(float fVolume)
	{
		AudioController.SetVolume(subAO, fVolume);
	}
	public virtual void SetVolume_Music(float fVolume)
	{
		SetVolume(fVolume);
	}
	public virtual void SetVolume_SFX(float fVolume)
	{
		SetVolume(fVolume);
	}

	//禁用音量
	public virtual void SetMute(bool bMute)
	{
		AudioController.MuteSound(bMute);
	}
	public virtual void SetMute_Music(bool bMute)
	{
		SetMute(bMute);
	}
	
	public virtual void SetMute_SFX(bool bMute)
	{
		SetMute(bMute);
	}


}
