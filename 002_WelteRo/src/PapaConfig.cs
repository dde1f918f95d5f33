/*
 * Declares PapaConfig, a class with nothing but an empty public constructor.
 */
using UnityEngine;

public class PapaConfig
{
	public PapaConfig ()
	{
	}

}
