/*
 * Settings dialog for music, sound, mute and vibration. Awake looks up the controls by child path
 * and wires EventTriggerListener handlers. Each change writes its new value through
 * LobbyResolveData.UpdateFile. Show fills the controls from the Player values each time the dialog
 * opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class GDY_UI_Set : BaseDialog {

	private GameObject m_close;
	private GameObject m_music; 
	private GameObject music_v_left;
	private GameObject music_v_right;
	private GameObject m_sound;
	private GameObject sound_v_left;
	private GameObject sound_v_right;
	private GameObject m_mute;
	private GameObject m_vibration;

	void Awake(){
		this.m_close = this.transform.FindChild("Close").gameObject;
		// Makes sure the close button has a ButtonScal component.
		Assist.GetComponentForce<ButtonScal>(m_close);
		this.m_music = transform.FindChild ("Content/MusicContainer/Slider").gameObject;
		this.music_v_left = transform.FindChild ("Content/MusicContainer/Mute").gameObject;
		// The mute icon beside a slider drops it to 0 and saves "0"; the icon on the other side
		// raises it to 1 and saves "1".
		EventTriggerListener.Get (music_v_left).onClick = (GameObject g)=>{ 
			Slider slider = m_music.GetComponent<Slider>();
			slider.value = 0;	
			LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Music , "0");
		};
		this.music_v_right = transform.FindChild ("Content/MusicContainer/Image").gameObject;
		EventTriggerListener.Get (music_v_right).onClick = (GameObject g) => { 
			m_music.GetComponent<Slider>().value = 1;
			LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Music , "1");
		};
		this.m_sound = transform.FindChild ("Content/SoundContainer/Slider").gameObject;
		this.sound_v_left = transform.FindChild ("Content/SoundContainer/Mute").gameObject;
		EventTriggerListener.Get (sound_v_left).onClick = (GameObject g)=> { 
			Slider slider = m_sound.GetComponent<Slider>();
			slider.value = 0;
			LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Sound , ""+slider.value);
		};
		this.sound_v_right = transform.FindChild ("Content/SoundContainer/Image 1").gameObject;
		EventTriggerListener.Get (sound_v_right).onClick = (GameObject g)=> { 
			m_sound.GetComponent<Slider>().value = 1;
			LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Sound , "1");
		};
		this.m_mute = transform.FindChild ("Content/MuteContainer/Toggle").gameObject;
		this.m_vibration = transform.FindChild ("Content/VibrationContainer/Toggle").gameObject;

		// Clicking the close button and clicking the background Mask both close the dialog.
		EventTriggerListener.Get(m_close).onClick = OnClickClose;

		EventTriggerListener.Get(this.transform.FindChild("Mask").gameObject).onClick = OnClickClose;
		
		// The drag handlers do nothing; a slider value is saved only on pointer release.
		EventTriggerListener.Get(m_music).onDrag = OnDragMusicSlider;
        EventTriggerListener.Get(m_music).onUp = OnPointerUpMusicSlider;
		EventTriggerListener.Get(m_sound).onDrag = OnDragSoundSlider;
        EventTriggerListener.Get(m_sound).onUp = OnPointerUpSoundSlider;

        EventTriggerListener.Get(m_mute).onClick = OnClickMute;
		EventTriggerListener.Get(m_vibration).onClick = OnClickVibration;
       
	}
	

	/// <summary>
	/// The object is activated before base.Show, and the controls are refreshed after it, so each
	/// opening reflects the current Player values.
	/// </summary>
	public void Show() {
		gameObject.SetActive (true);
		base.Show();
		InitData();
	}

	void Close() {
        Hide();
    }

	void OnDragMusicSlider(GameObject go, Vector2 delta)
    {
	}

	void OnPointerUpMusicSlider(GameObject go) {
		// While the mute toggle is on, releasing a slider saves nothing. The icon buttons in Awake
		// save whether or not mute is on.
		if(!m_mute.GetComponent<Toggle>().isOn) {
			Slider slider = go.GetComponent<Slider>();
			LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Music , ""+slider.value);
		}
	}

	void OnDragSoundSlider(GameObject go, Vector2 delta)
    {
	}
	void OnPointerUpSoundSlider(GameObject go) {
		if(!m_mute.GetComponent<Toggle>().isOn) {
			Slider slider = go.GetComponent<Slider>();
			LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Sound , ""+slider.value);
		}
	}

    /// <summary>
    /// Saves "1" when the toggle reads on and "0" otherwise; the vibration toggle follows the same
    /// rule.
    /// </summary>
    void OnClickMute(GameObject go) {
		Toggle toggle = go.GetComponent<Toggle>();
		string value = toggle.isOn ? "1" : "0";
		LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Mute , value);
	}

    void OnClickVibration(GameObject go) {
		Toggle toggle = go.GetComponent<Toggle>();
		string value = toggle.isOn ? "1" : "0";
		LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Vibration , value);
	}


    void OnClickPingjia(GameObject go) {
      
	}
    void OnClickFeedback(GameObject go) {
      
	}
    void OnClickAbout(GameObject go) {
    }

	/// <summary>
	/// The values are assigned directly, not through the pointer listeners wired in Awake, so
	/// loading them writes nothing back. A stored 1 means on for mute and vibration, and any other
	/// value means off.
	/// </summary>
	void InitData() {
		m_music.GetComponent<Slider> ().value = Player.Instance.m_Music;
		m_sound.GetComponent<Slider> ().value = Player.Instance.m_Sound;
		m_mute.GetComponent<Toggle> ().isOn = Player.Instance.m_bMute == 1 ? true : false;
		m_vibration.GetComponent<Toggle> ().isOn = Player.Instance.m_blVibration == 1 ? true : false;
	}

	void OnClickClose (GameObject go) {
        Close();
    }
}
