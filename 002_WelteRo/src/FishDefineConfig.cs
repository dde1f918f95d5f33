/*
 * Loads the FishDefineConfig CSV table into the static dic, keyed by defineId, with the same flow
 * as the other tables: load hands OnLoaded to CsvHelper.ParseCSV, and OnLoaded empties dic and
 * rebuilds it from every row after the first three.
 */
using System;
using System.Collections.Generic;
using CSVHelper;
//\u9c7c \u5b9a\u4e49\u8868

[System.Serializable]
public class FishDefineConfig
{       
	public int defineId;
	public int[] fishID;
	public int pathID;
	public int isGroup;
	public int groupType;
	public int[] fishCountInGroup;
	public float lifeDur;
	public int isBoom;
	
	public static Dictionary<int, FishDefineConfig> dic = new Dictionary<int, FishDefineConfig>();
	
	public static void load()
	{
		CsvHelper.ParseCSV("FishDefineConfig", OnLoaded, true);
	}
	
	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		
		for (int i = 3; i < rows.Count; i++)
		{
			string[] values = rows[i].ToArray();
			if (values.Length <= 0) continue;
			
			FishDefineConfig item = new FishDefineConfig();
                        if ( values.Length > 0 && !string.IsNullOrEmpty(values[0]) )
						int.TryParse(values[0], out item.defineId);
                        // fishID and fishCountInGroup keep whatever CsvHelper.ToIntArray returns
                        // for their cells; nothing here checks that the two arrays match in
                        // length.
                        if ( values.Length > 1 )
						item.fishID = CsvHelper.ToIntArray(values[1]);
                        if ( values.Length > 2 && !string.IsNullOrEmpty(values[2]) )
						int.TryParse(values[2], out item.pathID);
                        if ( values.Length > 3 && !string.IsNullOrEmpty(values[3]) )
						int.TryParse(values[3], out item.isGroup);
                        if ( values.Length > 4 && !string.IsNullOrEmpty(values[4]) )
						int.TryParse(values[4], out item.groupType);
                        if ( values.Length > 5 )
						item.fishCountInGroup = CsvHelper.ToIntArray(values[5]);
                        // float.TryParse follows the current culture's number format; a cell it
                        // cannot read leaves lifeDur at 0.
                        if ( values.Length > 6 && !string.IsNullOrEmpty(values[6]) )
						float.TryParse(values[6], out item.lifeDur);
                        if ( values.Length > 7 && !string.IsNullOrEmpty(values[7]) )
						int.TryParse(values[7], out item.isBoom);
			// Duplicate defineId values keep only the last row, and a blank defineId becomes key
			// 0.
			dic[item.defineId] = item;
		}
	}
}
