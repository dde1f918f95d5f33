/*
 * Loads the FishingBoomConfig CSV table into the static dic keyed by Id; each record holds an int
 * array defIds and a float array durTimes, each parsed from one cell by CsvHelper.
 */
using System;
using System.Collections.Generic;
using CSVHelper;
//\u7ec4\u5408\u5149\u6742\u706b\u7bad \u9c7c \u5b9a\u4e49\u8868

[System.Serializable]
public class FishingBoomConfig
{       
	public int Id;
	public int[] defIds;
	public float[] durTimes;
	
	public static Dictionary<int, FishingBoomConfig> dic = new Dictionary<int, FishingBoomConfig>();
	
	public static void load()
	{
		CsvHelper.ParseCSV("FishingBoomConfig", OnLoaded, true);
	}
	
	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		
		for (int i = 3; i < rows.Count; i++)
		{
			string[] values = rows[i].ToArray();
			if (values.Length <= 0) continue;
			
			FishingBoomConfig item = new FishingBoomConfig();
                        if ( values.Length > 0 && !string.IsNullOrEmpty(values[0]) )
						int.TryParse(values[0], out item.Id);
                        if ( values.Length > 1 )
						item.defIds = CsvHelper.ToIntArray(values[1]);
                        if ( values.Length > 2 )
						item.durTimes = CsvHelper.ToFloatArray(values[2]);
			// Rows sharing an Id overwrite each other, and a blank Id becomes key 0.
			dic[item.Id] = item;
		}
	}
}
