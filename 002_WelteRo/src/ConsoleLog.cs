using UnityEngine;

/// <summary>
/// Small log helper so you can print on screen;
/// Use this class from anywhere!
/// </summary>
public class ConsoleLog
{
	/// <summary>
	/// Stores the log so you can after show it or append it to email for example
	/// </summary>
	public string log = string.Empty;
	
	/// <summary>
	/// The singleton instance
	/// </summary>
	static ConsoleLog instance;
	
	/// <summary>
	/// Returns the singleton instance
	/// </summary>
	public static ConsoleLog Instance
	{
		get
		{
			// The instance is made on first access and then kept for the life of the program. It
			// is a plain object, so it needs no scene.
			if (instance == null) 
			{
				instance = new ConsoleLog();
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Add a log string to the log string.
	/// </summary>
	/// <param name='message'>
	/// Message string to log.
	/// </param>
	public void Log (string message)
	{
		// Every message, including an empty one, gets its own newline. The text only grows,
		// because nothing here clears it.
		log += message + "\n";
	}
}
