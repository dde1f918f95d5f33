/*
 * Loads the SoundConfig CSV table into the static dic, mapping each integer ID to a soundName
 * string.
 */
using System;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class SoundConfig
{       
	public int ID;
	public string soundName;
	
	public static Dictionary<int, SoundConfig> dic = new Dictionary<int, SoundConfig>();
	
	public static void load()
	{
		CsvHelper.ParseCSV("SoundConfig", OnLoaded, true);
	}
	
	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		
		for (int i = 3; i < rows.Count; i++)
		{
			string[] values = rows[i].ToArray();
			if (values.Length <= 0) continue;
			
			SoundConfig item = new SoundConfig();
                        if ( values.Length > 0 && !string.IsNullOrEmpty(values[0]) )
						int.TryParse(values[0], out item.ID);
                        if ( values.Length > 1 )
						item.soundName = values[1];
			// Only rows after the first three are read; a repeated ID keeps the last soundName,
			// and a blank ID maps to 0.
			dic[item.ID] = item;
		}
	}
}
