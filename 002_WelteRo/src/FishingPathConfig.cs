/*
 * Loads the FishingPathConfig CSV table into the static dic keyed by Id, reading pathType and
 * isLoop as ints and three list cells as arrays. OnLoaded rebuilds dic from scratch on each call,
 * skipping the first three rows.
 */
using System;
using System.Collections.Generic;
using CSVHelper;
//\u9c7c \u8def\u5f84\u8868

[System.Serializable]
public class FishingPathConfig
{       
	public int Id;
	public int pathType;
	public float[] localPos;
	public float[] pathPoints;
	public int[] ctrlPtMode;
	public int isLoop;
    
	public static Dictionary<int, FishingPathConfig> dic = new Dictionary<int, FishingPathConfig>();
	
	public static void load()
	{
		CsvHelper.ParseCSV("FishingPathConfig", OnLoaded, true);
	}
	
	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		
		for (int i = 3; i < rows.Count; i++)
		{
			string[] values = rows[i].ToArray();
			if (values.Length <= 0) continue;
			
			FishingPathConfig item = new FishingPathConfig();
                        if ( values.Length > 0 && !string.IsNullOrEmpty(values[0]) )
						int.TryParse(values[0], out item.Id);
                        if ( values.Length > 1 && !string.IsNullOrEmpty(values[1]) )
						int.TryParse(values[1], out item.pathType);
                        // localPos and pathPoints stay flat float arrays exactly as ToFloatArray
                        // yields them; nothing here groups them into points or checks their
                        // length.
                        if ( values.Length > 2 )
						item.localPos = CsvHelper.ToFloatArray(values[2]);
                        if ( values.Length > 3 )
						item.pathPoints = CsvHelper.ToFloatArray(values[3]);
                        if ( values.Length > 4 )
						item.ctrlPtMode = CsvHelper.ToIntArray(values[4]);
                        if ( values.Length > 5 && !string.IsNullOrEmpty(values[5]) )
						int.TryParse(values[5], out item.isLoop);
			// The last row with a given Id wins; a blank Id is stored under 0.
			dic[item.Id] = item;
		}
	}
}
