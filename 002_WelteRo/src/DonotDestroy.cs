/*
 * Keeps the GameObject carrying this component alive across scene loads.
 */
using UnityEngine;

public class DonotDestroy : MonoBehaviour {

	private void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}
}
