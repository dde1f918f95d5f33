/*
 * Drives a slide-out menu panel. Awake wires child buttons to click handlers, and Start builds a
 * paused, reusable 90-unit vertical tween on the panel. The Btn_Right/Btn_Left pair plays that
 * tween backward or forward and swaps which of the two is visible. The Exit, Set, Rule and Trustee
 * buttons call delegates that the owner assigns, and all of them but Exit also play the panel
 * back.
 */
using UnityEngine;
using DG.Tweening;

public class MenuButtonList : MonoBehaviour
{
	public delegate void DelegateFun();

	public DelegateFun Menu_Exit;
	public DelegateFun Menu_Set;
	public DelegateFun Menu_Rule;
	public DelegateFun Menu_Trustee;

	private GameObject m_Btn_Right;
	private GameObject m_Btn_Left;

	private GameObject m_Mask;

	void Awake()
	{
		GameObject button=null;
		m_Btn_Right=transform.FindChild("Btn_Right").gameObject;
		EventTriggerListener.Get(m_Btn_Right).onClick=ClickButtonList;

		m_Btn_Left=transform.FindChild("Btn_Left").gameObject;
		EventTriggerListener.Get(m_Btn_Left).onClick=ClickButtonList;

		button=transform.FindChild("Exit").gameObject;
		EventTriggerListener.Get(button).onClick=ClickExit;

		button=transform.FindChild("Set").gameObject;
		EventTriggerListener.Get(button).onClick=ClickGameSet;

		button=transform.FindChild("Rule").gameObject;
		EventTriggerListener.Get(button).onClick=ClickGameRule;

		button=transform.FindChild("Trustee").gameObject;
		EventTriggerListener.Get(button).onClick=ClickTrustee;

		// The mask starts shown until SetTrusteeMask hides it.
		m_Mask=transform.FindChild("Mask").gameObject;
		m_Mask.SetActive(true);
	}

	void Start()
	{
		// SetAutoKill(false) keeps the tween alive, so DOPlayForward and DOPlayBackwards on this
		// transform can replay it; Pause stops it from running at startup.
		Tweener tweener=transform.DOLocalMoveY(transform.localPosition.y-90f, 0.3f).SetAutoKill(false).SetEase(Ease.InOutBack).Pause();
	}

	public void SetTrusteeMask(bool v)
	{
		m_Mask.SetActive(v);
	}

	private void ClickButtonList(GameObject button)
	{
		if(button.name.Equals("Btn_Right"))
		{
			transform.DOPlayBackwards();
			m_Btn_Right.SetActive(false);
			m_Btn_Left.SetActive(true);
		}
		else
		{
			transform.DOPlayForward();
			m_Btn_Right.SetActive(true);
			m_Btn_Left.SetActive(false);
		}
	}

	private void ClickExit(GameObject button)
	{
		// Delegates may be unassigned, so each handler checks for null.
		if (Menu_Exit != null)
		{
			Menu_Exit();
		}
	}

	private void ClickTrustee(GameObject button)
	{
		if (Menu_Trustee != null)
		{
			Menu_Trustee();
		}
		ClickButtonList(m_Btn_Right);
	}

	private void ClickGameSet(GameObject button)
	{
		if (Menu_Set != null)
		{
			Menu_Set();
		}
		ClickButtonList(m_Btn_Right);
	}

	private void ClickGameRule(GameObject button)
	{
		if (Menu_Rule != null)
		{
			Menu_Rule();
		}
		ClickButtonList(m_Btn_Right);
	}
}
