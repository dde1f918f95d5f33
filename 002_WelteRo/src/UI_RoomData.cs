/*
 * Plain data for one room: an ID plus lists of gold values, descriptions, expense strings and room
 * times, each starting empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_RoomData
{
    public int id;
    public List<int> goldList = new List<int>();
    public List<int> goldUpList = new List<int>();
    public List<string> describleList = new List<string>();
    public List<string> expenseList = new List<string>();
    public List<int> roomTimeList = new List<int>();
}
