/*
 * Data for one VIP entry; m_Content starts as an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

public class VipViewData
{
	public int m_VipLev;
	public int m_MaxValue;
	public string m_Tip;
	public List<string> m_Content = new List<string>();
}
