/*
 * Row for the new-request list that tints the face image by the id passed to Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elem_RoomInfoLineNew : Elem_RoomInfoLineBase {
	public Image _imgFace;
	public Text _lbNick;

	override public void Init (RoomInfoType lineType, int nTestValue) {
		base.Init(lineType, nTestValue);
		Init(nTestValue);
	}

	public void OnBnClickAllow(){
		Debug.Log("<color=blue>[ToDo]允许</color>:");
	}
	public void OnBnClickRefuse(){
		Debug.Log("<color=blue>[ToDo]拒绝</color>:");
	}

	void Init(int nTestValue){
		Color color;
		// Id 1 gives cyan, 2 yellow and 3 magenta. Any other id, such as a real room code, gives
		// white.
		switch (nTestValue) {
		case 1:
			color = Color.cyan;
			break;
		case 2:
			color = Color.yellow;
			break;
		case 3:
			color = Color.magenta;
			break;
		default:
			color = Color.white;
			break;
		}
		_imgFace.color = color;
	}
}
