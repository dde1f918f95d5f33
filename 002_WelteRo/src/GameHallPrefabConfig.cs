/*
 * Loads the GameHallPrefabConfig CSV table into the static dic keyed by SceneID. Apart from
 * SceneID and clickMatchJoinCheck, which are parsed as ints, every column is copied into a string
 * field as it stands, in column order from 0 to 9.
 */
using System;
using System.Collections.Generic;
using CSVHelper;


[System.Serializable]
public class GameHallPrefabConfig
{       
	public int SceneID;
	public string moduleName;
	public string prefabICONName;
	public string prefabHallName;
	public int clickMatchJoinCheck;
	public string prefabPersonalContent;
	public string prefabPersonalContentToggleImg;
	public string gameIconName;
	public string prefabRoomInfoLine;
    public string prefablogitem;

    public static Dictionary<int, GameHallPrefabConfig> dic = new Dictionary<int, GameHallPrefabConfig>();
	
	public static void load()
	{
		CsvHelper.ParseCSV("GameHallPrefabConfig", OnLoaded, true);
	}
	
	public static void OnLoaded(List<CsvRow> rows)
	{
		dic.Clear();
		
		for (int i = 3; i < rows.Count; i++)
		{
			string[] values = rows[i].ToArray();
			if (values.Length <= 0) continue;
			
			GameHallPrefabConfig item = new GameHallPrefabConfig();
                        if ( values.Length > 0 && !string.IsNullOrEmpty(values[0]) )
						int.TryParse(values[0], out item.SceneID);
                        if ( values.Length > 1 )
						item.moduleName = values[1];
                        if ( values.Length > 2 )
						item.prefabICONName = values[2];
                        if ( values.Length > 3 )
						item.prefabHallName = values[3];
                        // clickMatchJoinCheck is 0 when its cell is blank or not a number.
                        if ( values.Length > 4 && !string.IsNullOrEmpty(values[4]) )
						int.TryParse(values[4], out item.clickMatchJoinCheck);
                        if ( values.Length > 5 )
						item.prefabPersonalContent = values[5];
                        if ( values.Length > 6 )
						item.prefabPersonalContentToggleImg = values[6];
                        if ( values.Length > 7 )
						item.gameIconName = values[7];
                        if ( values.Length > 8 )
						item.prefabRoomInfoLine = values[8];
                        // prefablogitem comes from the tenth column; rows with only nine cells
                        // leave it null.
                        if (values.Length > 9)
                        item.prefablogitem = values[9];
            // A later row with the same SceneID replaces the earlier one.
            dic[item.SceneID] = item;
		}
	}
}
