/*
 * Holds small static helpers for list removal and tick values.
 */
using UnityEngine;
using System.Collections.Generic;

public class Utility
{
    /// <summary>
    /// Removes by moving the last element into idx and dropping the tail, so order is not kept:
    /// removing index 1 from [a, b, c] gives [a, c].
    /// </summary>
    public static void ListRemoveAt<T>(List<T> list, int idx)
    {
        if (idx != list.Count - 1)
            list[idx] = list[list.Count - 1];
        list.RemoveAt(list.Count - 1);
    }
    public static uint GetTickCount()
    {
        return (uint)GlobalTimer.Ticks;
    }
    
    public static float TickToFloat(uint tick)
    {
        // Scales by 0.001, so 1500 becomes 1.5f.
        return tick * 0.001f;
    }
}
