/*
 * A UGUIBaseFrame subclass that adds no behaviour of its own.
 */
using UnityEngine;
using DRAVOLIN.UI;

public class FishingTopBottomBaseFrame : UGUIBaseFrame {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
