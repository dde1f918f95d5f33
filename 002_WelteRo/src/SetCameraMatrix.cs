/*
 * Replaces two diagonal entries of the attached Camera's projection matrix, at Start and again
 * from the inspector context menu.
 */
using UnityEngine;

public class SetCameraMatrix : MonoBehaviour {
	
	Matrix4x4 mMatrix;

	public float _f1 = 2.10256f;
	public float _f2 = 3.73205f;
	public float _fWidth = 1136.0f;
	public float _fHeight = 640.0f;
	
	void Start () {
		mMatrix =  gameObject.GetComponent<Camera>().projectionMatrix;
		mMatrix[0,0] = _f1;
		// At 1136x640 this equals _f2, and wider screens scale it up proportionally.
		mMatrix[1,1] = Screen.width / _fWidth * _f2 * _fHeight / Screen.height;
		gameObject.GetComponent<Camera>().projectionMatrix = mMatrix;
	}
	[ContextMenu("Excute")]
	void Excute () {
		mMatrix =  gameObject.GetComponent<Camera>().projectionMatrix;
		mMatrix[0,0] = _f1;
		mMatrix[1,1] = Screen.width / _fWidth * _f2 * _fHeight / Screen.height;
		gameObject.GetComponent<Camera>().projectionMatrix = mMatrix;
	}
}
