/*
 * Counts down whole seconds on a text label. It plays a clock sound and fires a one-time callback
 * once the remaining time drops below a limit, and fires an end callback when the time falls below
 * zero.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TimeCount_GDY : MonoBehaviour {


    public delegate void EndTime();
    public EndTime endAction;
    public EndTime limitAction;

    float m_sumTime = 0;
    float m_limitTime = 0;

    private Text m_Text;

    void Awake() {
        m_Text = transform.FindChild("Image/Text").GetComponent<Text>();
    }

    /// <summary>
    /// Negative times are clamped to 0. Any earlier countdown is cancelled before a new
    /// once-per-second tick starts immediately.
    /// </summary>
    public void Show(float sumTime, EndTime endfun = null, float limitTime = 5, EndTime limitfun = null) {
        if (sumTime < 0) {
            sumTime = 0;
        }
        gameObject.SetActive(true);
        m_sumTime = sumTime;
        m_limitTime = limitTime;
        endAction = endfun;
        limitAction = limitfun;

        if (m_Text == null) {
            m_Text = transform.FindChild("Image/Text").GetComponent<Text>();
        }

        m_Text.text = Define.GetFontText((int)m_sumTime);

        CancelInvoke("TimeCount");
        InvokeRepeating("TimeCount", 0f, 1);
    }

    public void Hide() {
        CancelInvoke();
        m_sumTime = 0;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Each tick shows the value and then decrements it. With Show(10) and a limit of 5, the sound
    /// starts after 5 is shown, and the end callback fires after 0 is shown, about 10 seconds in.
    /// </summary>
    void TimeCount() {
        if (m_Text == null) {
            return;
        }
        m_Text.text = Define.GetFontText((int)m_sumTime);
        m_sumTime--;

        if (m_sumTime < m_limitTime) {
            GDY_Sound.Instance.PlayComSound(SoundTypeGDY.Sound_Clock);
            if (limitAction != null) {
                limitAction();
                // Cleared so the limit callback runs once, while the clock sound repeats every
                // tick.
                limitAction = null;
            }
        }

        if (m_sumTime < 0) {
            if (endAction != null) {
                endAction();
            }
            CancelInvoke();
        }
    }

}
