/*
 * Extension helpers that convert bytes to megabytes, format seconds as minutes and seconds, and
 * return a shuffled copy of a list.
 */
using UnityEngine;
using System.Collections.Generic;


public static class MathExtend
{
    public static float CalSize(this int size)
    {
        // For example, 2097152 gives 2.0.
        return size / (1024 * 1024.0f);
    }

    public static float CalSize(this float size)
    {
        return size / (1024 * 1024.0f);
    }

    public static string FormatTime(this int content)
    {
        // For example, 125 gives "02:05". Minutes are not capped, so 6000 gives "100:00".
        string M = (content / 60).ToString();
        M = content / 60 < 10 ? "0" + M : M;
        string S = (content % 60).ToString();
        S = content % 60 < 10 ? "0" + S : S;

        return M.ToString() + ":" + S.ToString();
    }

    public static List<T>  Random<T>(this List<T>  ListT)
    {
        //创建一个随机数 
        System.Random ran = new System.Random();

        List<T>  newList = new List<T>();

        foreach (T item in ListT)
        {
            // Each item is inserted at a random position among the items already placed, which
            // yields a shuffled copy and leaves the source list unchanged.
            newList.Insert(ran.Next(newList.Count + 1), item);
        }

        return newList;
    }
	
}
