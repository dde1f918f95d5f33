/*
 * Settings dialog with music and sound sliders. Awake finds the sliders and the close button by
 * child path, loads the sliders' starting values from Player and registers pointer handlers. Each
 * slider's value is written through LobbyResolveData only when the pointer is released, and the
 * close button runs the inherited Hide animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSetDialogHandler : BaseDialog {
    /// <summary>
    /// 音乐音效Slider对象
    /// </summary>
    GameObject m_go_MusicContainer = null;
    GameObject m_go_SoundContainer = null;

    GameObject m_go_Close = null;
    Slider m_slider_MusicContainer;
    Slider m_slider_SoundContainer;

    void Awake()
    {
        // Unity calls this Awake instead of the base one, so the base is called explicitly to
        // cache the CanvasGroup that Show and Hide fade.
        base.Awake();
        m_go_MusicContainer = this.gameObject.transform.FindChild("Content/MusicContainer/Slider").gameObject;
        m_go_SoundContainer = this.gameObject.transform.FindChild("Content/SoundContainer/Slider").gameObject;
        m_slider_MusicContainer = m_go_MusicContainer.GetComponent<Slider>();
        
        m_slider_SoundContainer = m_go_SoundContainer.GetComponent<Slider>();
        // The sliders start from the values held in Player at the time the dialog wakes.
        m_slider_MusicContainer.value = Player.Instance.m_Music;
        m_slider_SoundContainer.value = Player.Instance.m_Sound;

        EventTriggerListener.Get(m_go_MusicContainer).onDrag = OnDragMusicSlider;
        EventTriggerListener.Get(m_go_MusicContainer).onUp = OnPointerUpMusicSlider;
        EventTriggerListener.Get(m_go_SoundContainer).onDrag = OnDragSoundSlider;
        EventTriggerListener.Get(m_go_SoundContainer).onUp = OnPointerUpSoundSlider;
        m_go_Close = this.gameObject.transform.FindChild("Background/Close").gameObject;
        EventTriggerListener.Get(m_go_Close).onClick = OnClickClose;
    }

    /// <summary>
    /// 拖拽音乐Slider
    /// </summary>
    /// <param name="go"></param>
    /// <param name="delta"></param>
    void OnDragMusicSlider(GameObject go, Vector2 delta)
    {
    }

    /// <summary>
    /// 完成滑动音乐Slider
    /// </summary>
    /// <param name="go"></param>
    void OnPointerUpMusicSlider(GameObject go)
    {
        // The value is read from the released object's Slider and saved as its float string, so
        // 0.75 is stored as "0.75".
        Slider objSlider = go.GetComponent<Slider>();
        LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Music, objSlider.value.ToString());
    }

    void OnDragSoundSlider(GameObject go, Vector2 delta)
    {
    }

    void OnPointerUpSoundSlider(GameObject go)
    {
        Slider objSlider = go.GetComponent<Slider>();
        LobbyResolveData.Instance.UpdateFile(LobbyResolveData.MsgType.Sound, objSlider.value.ToString());
    }

    /// <summary>
    /// This hides BaseDialog.Show rather than overriding it, so a call made through a BaseDialog
    /// reference runs only the base version.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        base.Show();
    }

    public void OnClickClose(GameObject go)
    {
        Hide();
    }
}
