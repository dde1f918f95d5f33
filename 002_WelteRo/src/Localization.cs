// Localization: text by key from the LocalizationConfig table.
public static class Localization
{
    // The key itself when the table lacks it; bUnescape turns "\n" written in the table into a line break.
    public static string GetValue(string key, LocaliztionLan lan = LocaliztionLan.CN, bool bUnescape = false)
    {
        LocalizationConfig cfg;
        if (key == null || !LocalizationConfig.dic.TryGetValue(key, out cfg)) return key;
        string value = lan == LocaliztionLan.EN ? cfg.EN : cfg.CN;
        if (value == null) return key;
        return bUnescape ? value.Replace("\\n", "\n") : value;
    }
}
