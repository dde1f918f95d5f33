/*
 * Holds the FontConfig table of font entries keyed by ID and loads the Font asset each entry
 * names. load and OnLoaded fill the static dic from the CSV as the other tables do; GetFont then
 * looks up an entry, hands back its cached font at once if present, and otherwise builds an
 * asset-bundle path from gameName, path and fontname and asks AssetBundleManager to load it,
 * caching the result on the entry. GetFont therefore needs OnLoaded to have run first.
 */
using System;
using System.Collections.Generic;
using CSVHelper;
using UnityEngine;
using Talvenia.ABSystem;//\u5b57\u4f53\u8868
[System.Serializable]
public class FontConfig
{       
	public int ID;

	public string gameName;

	public string path;

	public string fontname;

	public string note;
    /// <summary>
    /// font is not read from the CSV; it starts null and is filled by GetFont once the asset has
    /// loaded, acting as a per-entry cache.
    /// </summary>
    public Font font;

    public static Dictionary<int, FontConfig> dic = new Dictionary<int, FontConfig>();
	
	public static void load()
	{
		CsvHelper.ParseCSV("FontConfig", OnLoaded, true);
	}
	
	public static void OnLoaded(List<CsvRow> rows)
	{
		// Refilling dic creates fresh records, so any fonts cached by GetFont are dropped on
		// reload.
		dic.Clear();
		
		for (int i = 3; i < rows.Count; i++)
		{
			string[] values = rows[i].ToArray();
			if (values.Length <= 0) continue;
			
			FontConfig item = new FontConfig();
                        if ( values.Length > 0 && !string.IsNullOrEmpty(values[0]) )
						int.TryParse(values[0], out item.ID);
                        if ( values.Length > 1 )
						item.gameName = values[1];
                        if ( values.Length > 2 )
						item.path = values[2];
                        if ( values.Length > 3 )
						item.fontname = values[3];
                        if ( values.Length > 4 )
						item.note = values[4];
			dic[item.ID] = item;
		}
	}
    //\u52a0\u8f7d\u8d44\u6e90
    public static void GetFont(int ID,Action<Font> back, UnityEngine.Object reObject) {
        // dic[ID] throws KeyNotFoundException for an ID not in the table; a cached font is passed
        // to back synchronously without touching the bundle manager.
        if (dic[ID].font != null)
        {
            back(dic[ID].font);
            return;
        }
        string strBundlePath = GetBundlePath(dic[ID].gameName, dic[ID].path, dic[ID].fontname, "fontsettings");
        AssetBundleManager.Instance.Load(strBundlePath,
                                        (AssetBundleInfo info) =>
                                        {
                                            if (info != null)
                                            {
                                                // Storing the font on the record sends later calls
                                                // for this ID down the cached path; until this
                                                // callback runs, each call for the same ID starts
                                                // its own load.
                                                dic[ID].font = info.Require<Font>(reObject);
                                                back(dic[ID].font);

                                            }
                                            else
                                            {
                                                UnityEngine.Debug.Log("<color=red>[Error]</color>---\u627e\u4e0d\u5230\u8d44\u6e90\uff1a" + strBundlePath);
												// back still runs on failure, with null, so callers
												// must handle a null font.
												back(null);
                                            }
                                        });
    }

    /// <summary>
    /// Joins the parts into a dotted name with '/' turned into '.', skipping empty parts: module
    /// fish, folder font/ui, file main and extension fontsettings give
    /// Assets.ForZip.fish.font.ui.main.fontsettings.
    /// </summary>
    private static string GetBundlePath(string strModuleName,
                                        string strResTypeFolder,
                                        string relativeFilePath,
                                        string strResExt)
    {
        strModuleName = strModuleName.Replace('/', '.');
        strResTypeFolder = strResTypeFolder.Replace('/', '.');
        relativeFilePath = relativeFilePath.Replace('/', '.');

        string strAssetsPath = string.Format("Assets.ForZip{0}{1}{2}.{3}",
                                            (strModuleName.Length > 0) ? ("." + strModuleName) : (string.Empty),
                                            (strResTypeFolder.Length > 0) ? ("." + strResTypeFolder) : (string.Empty),
                                            (relativeFilePath.Length > 0) ? ("." + relativeFilePath) : (string.Empty),
                                            strResExt);
        // A part that starts or ends with '/' yields two dots in a row, which this single Replace
        // pass turns into one.
        return strAssetsPath.Replace("..", ".");//\u9632\u6b62\u5206\u9694\u7b26\u91cd\u590d\u591a\u6b21
    }
}
