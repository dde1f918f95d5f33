/*
 * Loads the LocalizationConfig CSV table into the static dic keyed by the string Id, keeping the
 * CN and EN text of each row.
 */
using System;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class LocalizationConfig
{       
	public string Id;
	public string CN;
	public string EN;
	
	public static Dictionary<string, LocalizationConfig> dic = new Dictionary<string, LocalizationConfig>();
	
	public static void load()
	{
		CsvHelper.ParseCSV("LocalizationConfig", OnLoaded, true);
	}
	
	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		
		for (int i = 3; i < rows.Count; i++)
		{
			string[] values = rows[i].ToArray();
			if (values.Length <= 0) continue;
			
			LocalizationConfig item = new LocalizationConfig();
                        if ( values.Length > 0 )
						item.Id = values[0];
                        if ( values.Length > 1 )
						item.CN = values[1];
                        if ( values.Length > 2 )
						item.EN = values[2];
			// Id is not checked, so rows with the same Id, blank ones included, overwrite each
			// other.
			dic[item.Id] = item;
		}
	}
}
