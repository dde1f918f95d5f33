/*
 * Loads the FishingSkillConfig CSV table into the static dic keyed by Id: three int columns, three
 * text columns and isFree, each read by position, with dic cleared and refilled on every OnLoaded
 * call.
 */
using System;
using System.Collections.Generic;
using CSVHelper;
//\u9c7c \u6280\u80fd\u7c7b\u578b\u8868

[System.Serializable]
public class FishingSkillConfig
{       
	public int Id;
	public int costCount;
	public int duration;
	public string imgName;
	public string skillName;
	public string skillHelp;
	public int isFree;
	
	public static Dictionary<int, FishingSkillConfig> dic = new Dictionary<int, FishingSkillConfig>();
	
	public static void load()
	{
		CsvHelper.ParseCSV("FishingSkillConfig", OnLoaded, true);
	}
	
	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		
		for (int i = 3; i < rows.Count; i++)
		{
			string[] values = rows[i].ToArray();
			if (values.Length <= 0) continue;
			
			FishingSkillConfig item = new FishingSkillConfig();
                        if ( values.Length > 0 && !string.IsNullOrEmpty(values[0]) )
						int.TryParse(values[0], out item.Id);
                        // Blank or non-numeric costCount and duration cells leave those fields at
                        // 0.
                        if ( values.Length > 1 && !string.IsNullOrEmpty(values[1]) )
						int.TryParse(values[1], out item.costCount);
                        if ( values.Length > 2 && !string.IsNullOrEmpty(values[2]) )
						int.TryParse(values[2], out item.duration);
                        // Text cells are copied without trimming or checks; only a row too short
                        // to reach the column leaves the field null.
                        if ( values.Length > 3 )
						item.imgName = values[3];
                        if ( values.Length > 4 )
						item.skillName = values[4];
                        if ( values.Length > 5 )
						item.skillHelp = values[5];
                        if ( values.Length > 6 && !string.IsNullOrEmpty(values[6]) )
						int.TryParse(values[6], out item.isFree);
			// Duplicate Ids keep the last row read.
			dic[item.Id] = item;
		}
	}
}
