/*
 * Turns the rows of the FishConfig CSV table into FishConfig records held in the static dic, keyed
 * by Id. load passes OnLoaded to CsvHelper.ParseCSV as its callback, and OnLoaded clears and
 * refills dic, so dic has no rows until that callback has run. Columns are mapped to fields purely
 * by position, so inserting a column shifts every later field.
 */
using System;
using System.Collections.Generic;
using CSVHelper;
//\u9c7c \u7c7b\u578b\u8868

[System.Serializable]
public class FishConfig
{       
	public int Id;
	public int modelId;
	public float multiple;
	public int[] isBroadcast;
	public int effectType;
	public int isChain;
	public int isCircle;
	public float[] deadProp;
	public string name;
	public int gaintype;
	public int coinSFX;
	public int deadSFX;
    public int fishtype;
	
	public static Dictionary<int, FishConfig> dic = new Dictionary<int, FishConfig>();
	
	public static void load()
	{
		CsvHelper.ParseCSV("FishConfig", OnLoaded, true);
	}
	
	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		
		// Rows 0 to 2 are skipped as header rows, so data starts at the fourth row; a table of
		// three rows or fewer leaves dic empty.
		for (int i = 3; i < rows.Count; i++)
		{
			string[] values = rows[i].ToArray();
			if (values.Length <= 0) continue;
			
			FishConfig item = new FishConfig();
                        // A numeric column is read only if the row reaches it and the cell is
                        // non-empty; a blank cell or one TryParse rejects leaves the field at 0,
                        // and string and array fields stay null when the row is too short.
                        if ( values.Length > 0 && !string.IsNullOrEmpty(values[0]) )
						int.TryParse(values[0], out item.Id);
                        if ( values.Length > 1 && !string.IsNullOrEmpty(values[1]) )
						int.TryParse(values[1], out item.modelId);
                        if ( values.Length > 2 && !string.IsNullOrEmpty(values[2]) )
						float.TryParse(values[2], out item.multiple);
                        if ( values.Length > 3 )
						item.isBroadcast = CsvHelper.ToIntArray(values[3]);
                        if ( values.Length > 4 && !string.IsNullOrEmpty(values[4]) )
						int.TryParse(values[4], out item.effectType);
                        if ( values.Length > 5 && !string.IsNullOrEmpty(values[5]) )
						int.TryParse(values[5], out item.isChain);
                        if ( values.Length > 6 && !string.IsNullOrEmpty(values[6]) )
						int.TryParse(values[6], out item.isCircle);
                        if ( values.Length > 7 )
						item.deadProp = CsvHelper.ToFloatArray(values[7]);
                        if ( values.Length > 8 )
						item.name = values[8];
                        if ( values.Length > 9 && !string.IsNullOrEmpty(values[9]) )
						int.TryParse(values[9], out item.gaintype);
                        if ( values.Length > 10 && !string.IsNullOrEmpty(values[10]) )
						int.TryParse(values[10], out item.coinSFX);
                        if ( values.Length > 11 && !string.IsNullOrEmpty(values[11]) )
						int.TryParse(values[11], out item.deadSFX);
                        if ( values.Length > 12 && !string.IsNullOrEmpty(values[12]) )
						int.TryParse(values[12], out item.fishtype);
			// A later row with the same Id replaces the earlier one, and a row whose Id is blank
			// or unparsable is stored under key 0.
			dic[item.Id] = item;
		}
	}
}
