/*
 * Loads the GameDefine CSV table into the static dic keyed by defineId; each record pairs a name
 * with a float array defineNum and an int array defineType, both parsed from single cells by
 * CsvHelper.
 */
using System;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class GameDefine
{       
	public int defineId;
	public string defineName;
	public float[] defineNum;
	public int[] defineType;
	
	public static Dictionary<int, GameDefine> dic = new Dictionary<int, GameDefine>();
	
	public static void load()
	{
		CsvHelper.ParseCSV("GameDefine", OnLoaded, true);
	}
	
	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		
		for (int i = 3; i < rows.Count; i++)
		{
			string[] values = rows[i].ToArray();
			if (values.Length <= 0) continue;
			
			GameDefine item = new GameDefine();
                        if ( values.Length > 0 && !string.IsNullOrEmpty(values[0]) )
						int.TryParse(values[0], out item.defineId);
                        if ( values.Length > 1 )
						item.defineName = values[1];
                        if ( values.Length > 2 )
						item.defineNum = CsvHelper.ToFloatArray(values[2]);
                        if ( values.Length > 3 )
						item.defineType = CsvHelper.ToIntArray(values[3]);
			// Duplicate defineIds keep the last row; a blank or non-numeric id is stored under key
			// 0.
			dic[item.defineId] = item;
		}
	}
}
