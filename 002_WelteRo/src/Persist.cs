/*
 * Holds one shared PlayerPrefsPersist and exposes it as the static IPersist Instance.
 */
using UnityEngine;

public class Persist
{
	static private IPersist _instance = new PlayerPrefsPersist();
	static public IPersist Instance { get { return _instance; } }
}
