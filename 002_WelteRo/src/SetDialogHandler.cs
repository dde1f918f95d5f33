/*
 * Settings dialog that shows the account name and the player's music, sound, mute and vibration
 * settings, and writes each change back through LobbyResolveData.UpdateFile as a string. Awake
 * finds every control and wires its handler; Show selects one of two layouts and then InitData
 * loads current values from Player. Slider values are saved only on pointer release, while the
 * icons beside each slider jump it to 0 or 1 and save that at once. Changing account clears saved
 * login state and loads the Login scene.
 */
using UnityEngine;
using evleren;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SetDialogHandler : BaseDialog
{
    GameObject m_account;
    GameObject m_close;
    GameObject m_music;
    GameObject music_v_left;
    GameObject music_v_right;
    GameObject m_sound;
    GameObject sound_v_left;
    GameObject sound_v_right;
    GameObject m_mute;
    GameObject m_vibration;
    GameObject m_changeAccount;

    GameObject m_Bg_0;
    GameObject m_Bg_1;
    GameObject m_Fram;

    int m_CurType;

    void Awake()
    {
        m_Fram = transform.FindChild("ReplaceContainer").gameObject;
        m_changeAccount = transform.FindChild("ReplaceContainer/Button").gameObject;
        Assist.GetComponentForce<ButtonScal>(m_changeAccount);

        m_account = transform.FindChild("ReplaceContainer/Text").gameObject;
        m_Bg_0 = transform.FindChild("Bg_0").gameObject;
        m_Bg_1 = transform.FindChild("Bg_1").gameObject;

        m_close = transform.FindChild("Close").gameObject;
        Assist.GetComponentForce<ButtonScal>(m_close);

        m_music = transform.FindChild("Content/MusicContainer/Slider").gameObject;

        music_v_left = transform.FindChild("Content/MusicContainer/Mute").gameObject;
        // The left icon sets music to 0 and saves it without checking the mute toggle, unlike the
        // slider release handler.
        EventTriggerListener.Get(music_v_left).onClick = (GameObject g) =>
        {
            Slider s = m_music.GetComponent<Slider>();
            s.value = 0.0f;
            LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Music, "0");
        };

        music_v_right = transform.FindChild("Content/MusicContainer/Image").gameObject;
        EventTriggerListener.Get(music_v_right).onClick = (GameObject g) =>
        {
            m_music.GetComponent<Slider>().value = 1.0f;
            LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Music, "1");
        };

        m_sound = transform.FindChild("Content/SoundContainer/Slider").gameObject;

        sound_v_left = transform.FindChild("Content/SoundContainer/Mute").gameObject;
        EventTriggerListener.Get(sound_v_left).onClick = (GameObject g) =>
        {
            Slider s = m_sound.GetComponent<Slider>();
            s.value = 0.0f;
            // s.value was just set to 0, so this saves the same value the music icon writes as a
            // literal.
            LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Sound, s.value.ToString());
        };

        sound_v_right = transform.FindChild("Content/SoundContainer/Image 1").gameObject;
        EventTriggerListener.Get(sound_v_right).onClick = (GameObject g) =>
        {
            m_sound.GetComponent<Slider>().value = 1.0f;
            LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Sound, "1");
        };

        m_mute = transform.FindChild("Content/MuteContainer/Toggle").gameObject;
        m_vibration = transform.FindChild("Content/VibrationContainer/Toggle").gameObject;

        EventTriggerListener.Get(m_close).onClick = OnClickClose;

        // Drag handlers are registered but do nothing; the value is persisted only on pointer up.
        EventTriggerListener.Get(m_music).onDrag = OnDragMusicSlider;
        EventTriggerListener.Get(m_music).onUp = OnPointerUpMusicSlider;

        EventTriggerListener.Get(m_sound).onDrag = OnDragSoundSlider;
        EventTriggerListener.Get(m_sound).onUp = OnPointerUpSoundSlider;

        EventTriggerListener.Get(m_mute).onClick = OnClickMute;
        EventTriggerListener.Get(m_vibration).onClick = OnClickVibration;
        EventTriggerListener.Get(m_changeAccount).onClick = OnClickChangeAccount;
    }

    public void Show(int type)
    {
        m_CurType = type;
        gameObject.SetActive(true);
        // Type 1 shows the Bg_1 background and hides the account frame with its change-account
        // button; any other type shows Bg_0 and the frame.
        if (type == 1)
        {
            m_Bg_0.SetActive(false);
            m_Bg_1.SetActive(true);

            m_Fram.SetActive(false);
        }
        else
        {
            m_Bg_0.SetActive(true);
            m_Bg_1.SetActive(false);

            m_Fram.SetActive(true);
        }
        base.Show();
        // InitData runs on every Show, so the controls reflect Player's current values each time
        // the dialog opens.
        InitData();
    }

    void Close()
    {
        // Closing goes through the dialog manager by DialogType.GameSet rather than deactivating
        // this object directly.
        Global.Instance.Dialog.Hide(DialogType.GameSet);
    }

    public void OnData(object data)
    {

    }

    void OnDragMusicSlider(GameObject go, Vector2 delta)
    {

    }

    void OnPointerUpMusicSlider(GameObject go)
    {
        // While the mute toggle is on, moving the slider is not saved.
        if (m_mute.GetComponent<Toggle>().isOn)
            return;
        Slider s = go.GetComponent<Slider>();
        LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Music, s.value.ToString());
    }

    void OnDragSoundSlider(GameObject go, Vector2 delta)
    {

    }

    void OnPointerUpSoundSlider(GameObject go)
    {
        if (m_mute.GetComponent<Toggle>().isOn)
            return;
        Slider s = go.GetComponent<Slider>();
        LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Sound, s.value.ToString());
    }

    void OnClickMute(GameObject go)
    {
        Toggle t = go.GetComponent<Toggle>();
        // The toggle state is saved as 1 for on and 0 for off, matching the == 1 test InitData
        // applies to Player's values.
        string value = t.isOn ? "1" : "0";
        LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Mute, value);
    }

    void OnClickVibration(GameObject go)
    {
        Toggle t = go.GetComponent<Toggle>();
        string value = t.isOn ? "1" : "0";
        LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Vibration, value);
    }

    void OnClickPingjia(GameObject go)
    {

    }

    void OnClickFeedback(GameObject go)
    {

    }

    void OnClickAbout(GameObject go)
    {

    }

    void OnClickVersion(GameObject go)
    {

    }

    /// <summary>
    /// Dialogs are shown and cleared first, then the BeenLoaded pref is reset to 0, the login-name
    /// file under persistentDataPath is deleted and lobby data cleared, before the Login scene
    /// replaces the current one.
    /// </summary>
    void OnClickChangeAccount(GameObject go)
    {
        Global.Instance.Dialog.Show(DialogType.ChangeAccount, 0);
        Global.Instance.Dialog.ClearAllDialog();
        PlayerPrefs.SetInt(Define.BeenLoaded, 0);
        SimpleFileProcess.DeleteFile(Application.persistentDataPath + "/" + Define.LoginNameTXT);
        LobbyResolveData.Instance.ClearResetData();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
    }

    void InitData()
    {
        m_account.GetComponent<Text>().text = Player.Instance.szAccounts;

        m_music.GetComponent<Slider>().value = Player.Instance.m_Music;
        m_sound.GetComponent<Slider>().value = Player.Instance.m_Sound;
        // Any value other than 1 leaves the toggle off.
        m_mute.GetComponent<Toggle>().isOn = (Player.Instance.m_bMute == 1) ? true : false;
        m_vibration.GetComponent<Toggle>().isOn = (Player.Instance.m_blVibration == 1) ? true : false;
    }

    void OnClickClose(GameObject go)
    {
        Close();
    }
}
