/*
 * Once, in Start, applies m_Order as a sorting order: with m_SsUI true to this object's Canvas,
 * added if missing, with overrideSorting on; otherwise to every Renderer on this object and its
 * children. Later changes to m_Order have no effect.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour {

	public int m_Order;

	public bool m_SsUI = true;

	// Use this for initialization
	void Start () 
	{
		if (m_SsUI) {
			Canvas canvas = GetComponent<Canvas>();
			if( canvas == null) 
				canvas = gameObject.AddComponent<Canvas>();
			canvas.overrideSorting = true;
			canvas.sortingOrder = m_Order;
		} else {
			Renderer[] renderers = GetComponentsInChildren<Renderer>();
			foreach(var v in renderers ) {
				v.sortingOrder = m_Order;
			}
		}

	}

}
