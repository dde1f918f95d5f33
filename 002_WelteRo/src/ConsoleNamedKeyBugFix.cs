using UnityEngine;

// Fixes a bug in unity, where GUI text adds text to itself over GUI.Update only if the fucus is set to a named control
public class ConsoleNamedKeyBugFix : MonoBehaviour 
{
	void OnGUI() 
	{
		string name = gameObject.GetHashCode().ToString();
		// The control is named after this object's hash code, so the field below has a name focus
		// can be set to.
		GUI.SetNextControlName(name);
		// A zero-size rect keeps the named field invisible.
		Rect rect = new Rect (0.0f,0.0f,0.0f,0.0f);
		GUI.TextField (rect, string.Empty);		
	}
}
