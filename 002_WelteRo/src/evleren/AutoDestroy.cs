/*
 * Returns its GameObject to ObjectPoolController m_period seconds after each enable, so reused
 * pooled objects restart the countdown.
 */
using UnityEngine;

namespace evleren
{
	public class AutoDestroy : MonoBehaviour 
	{
		float m_start;

		public float m_period = 1.0f;

		void OnEnable()
		{
			m_start = Time.time;
		}

		void Update () 
		{
			if (Time.time - m_start >= m_period && null != gameObject)
			{
                ObjectPoolController.Destroy(this.gameObject);
			}
		}

		void DeleteEffect()
		{
            ObjectPoolController.Destroy(this.gameObject);
		}
	}
}
