/*
 * Exposes the TextMesh's text as a property and fetches that required component lazily on first
 * access.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class Font3DShow : MonoBehaviour {

    TextMesh _comTm;
	private TextMesh textMesh {
		get{
			if (_comTm == null) {
				_comTm = GetComponent<TextMesh> ();
			}
			return _comTm;
		}
	}

	public string text {
		get {
			return textMesh.text;
		}
		set {
			textMesh.text = value;
		}
	}
}
