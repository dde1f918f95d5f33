using UnityEngine;

/// <summary>
/// This action opens up the console ui
/// </summary>
public class ConsoleOpenAction : ConsoleAction
{
	public GameObject ConsoleGui;
	
	/// <summary>
	/// This only shows the console object. Closing is left to the close action that the toggler
	/// holds.
	/// </summary>
	public override void Activate ()
	{
		ConsoleGui.SetActive (true);
	}
}
