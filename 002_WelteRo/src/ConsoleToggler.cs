using UnityEngine;

/// <summary>
/// This component toggles the console open when pressing the back quote key
/// </summary>
public class ConsoleToggler : MonoBehaviour 
{
	/// <summary>
	/// Starts closed, so the first back-quote press runs the open action.
	/// </summary>
	private bool consoleEnabled = false;
		
	public ConsoleAction ConsoleOpenAction;
	public ConsoleAction ConsoleCloseAction;
	
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.BackQuote)) 
		{
			ToggleConsole ();
		}
	}
	
	/// <summary>
	/// Toggles the console open or closed
	/// </summary>
	public void ToggleConsole ()
	{
		// The flag flips on each call without checking whether the console object is active.
		// Toggling from anywhere else can put the two out of step.
		consoleEnabled = !consoleEnabled;
		if (consoleEnabled) 
		{
			ConsoleOpenAction.Activate ();
		} 
		else 
		{
			ConsoleCloseAction.Activate ();
		}	
	}
}
