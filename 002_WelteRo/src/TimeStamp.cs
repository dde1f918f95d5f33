/*
 * Meant for a using block: it logs the wall-clock milliseconds between construction and Dispose,
 * to two decimals, tagged with the given header.
 */
using System;
using UnityEngine;

public class TimeStamp : IDisposable
{
    DateTime _dtStart;
    string _strHead = string.Empty;

    public TimeStamp(string strHead)
    {
        _dtStart = DateTime.Now;
        _strHead = strHead;
    }

    public void Dispose()
    {
        double dRes = (DateTime.Now - _dtStart).TotalMilliseconds;
        Debug.Log("<color=#00BFFFff>[TimeStamp-" + _strHead + ":" +  dRes.ToString("f2") + "]</color>");
    }
}
