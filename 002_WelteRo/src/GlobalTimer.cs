/*
 * Gives the milliseconds elapsed since GlobalInit through a static stopwatch; GlobalInit must run
 * before Ticks is read.
 */
using UnityEngine;

using System.Diagnostics;

class GlobalTimer
{
	public static Stopwatch m_Watch;
	public static void GlobalInit()
	{
		m_Watch = new Stopwatch ();
		m_Watch.Start ();
	}
	public static long Ticks
	{
		get
		{
			return m_Watch.ElapsedMilliseconds;
		}
	}
}
