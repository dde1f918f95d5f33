/*
 * Plain holder for a list of Card_GDY with index and count fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardMap_GDY
{
    public int index = 0;
    public int count = 0;

    public List<Card_GDY> cardlist = new List<Card_GDY>();
}
