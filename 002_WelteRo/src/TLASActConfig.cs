/*
 * Loads the TLASActConfig CSV table into the static dic keyed by Id; each record carries an
 * actType plus one int list and one string list, both split from single cells by CsvHelper.
 */
using System;
using System.Collections.Generic;
using CSVHelper;

[System.Serializable]
public class TLASActConfig
{       
	public int Id;
	public int actType;
	public int[] intParams;
	public string[] strParams;
	
	public static Dictionary<int, TLASActConfig> dic = new Dictionary<int, TLASActConfig>();
	
	public static void load()
	{
		CsvHelper.ParseCSV("TLASActConfig", OnLoaded, true);
	}
	
	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		
		for (int i = 3; i < rows.Count; i++)
		{
			string[] values = rows[i].ToArray();
			if (values.Length <= 0) continue;
			
			TLASActConfig item = new TLASActConfig();
                        if ( values.Length > 0 && !string.IsNullOrEmpty(values[0]) )
						int.TryParse(values[0], out item.Id);
                        if ( values.Length > 1 && !string.IsNullOrEmpty(values[1]) )
						int.TryParse(values[1], out item.actType);
                        if ( values.Length > 2 )
						item.intParams = CsvHelper.ToIntArray(values[2]);
                        // strParams and intParams are parsed independently from their own cells,
                        // so nothing ties their lengths together.
                        if ( values.Length > 3 )
						item.strParams = CsvHelper.ToStringArray(values[3]);
			dic[item.Id] = item;
		}
	}
}
