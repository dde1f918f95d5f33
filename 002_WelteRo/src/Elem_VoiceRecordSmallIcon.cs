/*
 * Turns the mic button on or off: it greys out both images, and with raycastTarget off the
 * background stops taking pointer input.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elem_VoiceRecordSmallIcon : MonoBehaviour {

	public Image _imgBg;
	public Image _imgMic;
	public Color _colorDisable = Color.grey;

	public void EnableMic(bool bEnable){
		_imgBg.raycastTarget = bEnable;
		_imgBg.color = (bEnable)?Color.white:Color.grey;
		_imgMic.color = (bEnable) ? Color.white : Color.grey;
	}
}
