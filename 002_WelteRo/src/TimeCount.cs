/*
 * A countdown that must be armed with Init. Each LateUpdate compares real time with the deadline,
 * fires limitAction when a new whole second at or under m_LimitTime begins, and fires endAction
 * once time runs out, destroying itself if m_IsDelete is set.
 */
using UnityEngine;

public class TimeCount : MonoBehaviour
{
    public DirectionType m_DirType = DirectionType.Center;
    public float m_ScalType = 0.7f;
    public delegate void EndTime();
    public EndTime endAction;
    public EndTime limitAction;
    public float m_SumTime;
    public float m_LimitTime;
    public bool m_IsDelete = true;
    public Transform m_Parent;
    public NumColor m_ColorType;
    private float m_MaxTime;

    private int m_CurIndex;

	void Start()
    {
	
	}

    public void Init()
    {
        // Real time is used, so the countdown ignores Time.timeScale. Setting -1 forces the first
        // LateUpdate to refresh.
        m_MaxTime = Time.realtimeSinceStartup + m_SumTime;
        m_CurIndex = -1;
    }

	void LateUpdate()
    {
        // A missing parent ends the countdown without calling endAction.
        if (null == m_Parent)
        {
            if (m_IsDelete)
            {
                Destroy(gameObject);
            }
            return;
        }
        float temp = m_MaxTime - Time.realtimeSinceStartup;
        if (temp < 0)
        {
            if (null != endAction)
            {
                endAction();
            }
            if (m_IsDelete)
            {
                Destroy(gameObject);
            }
            return;
        }
        // Rounds the remaining seconds up: 4.3 left gives 5, and 0.2 left gives 1.
        int tempIndex = (int)temp + 1;
        if (m_CurIndex != tempIndex)
        {
            if (tempIndex <= m_LimitTime)
            {
                if (null != limitAction)
                {
                    limitAction();
                }
            }
            m_CurIndex = tempIndex;
            SetSprite(tempIndex);
        }
    }

    private void SetSprite(int num)
    {
    }
}
