/*
 * Mirrors a voice bubble's background horizontally and shifts the object by _fMoveOff toward the
 * chosen side.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elem_VoidePlay : MonoBehaviour {

	public Image _bg;
	public float _fMoveOff = 0;

	Vector3 _vecLeft = Vector3.one;
	Vector3 _vecRight = new Vector3(-1, 1, 1);

	public void Init(bool bHeadLeft){
		// 调整背景图朝向
		_bg.rectTransform.localScale = bHeadLeft?_vecLeft:_vecRight;
		// Translate adds to the current position, so each call to Init shifts the object again.
		transform.Translate((bHeadLeft?1:-1) * _fMoveOff, 0, 0);
	}
}
