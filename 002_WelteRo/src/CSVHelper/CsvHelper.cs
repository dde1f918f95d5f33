// CsvHelper: reads the CSV tables (quoted fields, "" escapes, line breaks inside quotes).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace CSVHelper
{
    // One CSV line: its cells in order.
    public class CsvRow : List<string>
    {
    }

    public static class CsvHelper
    {
        // Folder under Resources that holds the tables.
        public const string ResourceFolder = "Config/";
        /// <summary>
        /// Any of the three characters splits a value, so "1;2,3" also gives three parts. A value
        /// with commas reaches here only when its cell was quoted in the CSV.
        /// </summary>
        private static readonly char[] ArraySeparators = { '|', ';', ',' };

        // Reads table "name" (from Resources/Config/<name> when fromResources, else the file at
        // path "name") and passes its rows to back; a missing table gives no rows.
        public static void ParseCSV(string name, Action<List<CsvRow>> back, bool fromResources)
        {
            string text = null;
            if (fromResources)
            {
                TextAsset asset = Resources.Load<TextAsset>(ResourceFolder + name);
                if (asset != null) text = asset.text;
            }
            else if (File.Exists(name))
            {
                text = File.ReadAllText(name);
            }
            if (text == null) UnityEngine.Debug.LogError("CSV table not found: " + name);
            // When the table is missing, the error is logged and back is still called once, with
            // an empty list.
            List<CsvRow> rows = Parse(text ?? string.Empty);
            if (back != null) back(rows);
        }

        public static List<CsvRow> Parse(string text)
        {
            List<CsvRow> rows = new List<CsvRow>();
            CsvRow row = new CsvRow();
            StringBuilder cell = new StringBuilder();
            // inQuotes means the parser is inside a quoted part. any means the current line has
            // content or a separator, so "a,\n" gives the row ["a", ""]. An empty line gives a row
            // with no cells, and that row is kept.
            bool inQuotes = false, any = false;
            // Drops a leading byte order mark so that it does not end up in the first header cell.
            if (text.Length > 0 && text[0] == '\uFEFF') text = text.Substring(1);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (inQuotes)
                {
                    if (c == '"')
                    {
                        // Inside quotes, a doubled quote becomes one literal quote and skips the
                        // second one; a single quote ends the quoted part. Text after the closing
                        // quote is appended to the same cell, so "x""y" reads as x"y.
                        if (i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
                        else inQuotes = false;
                    }
                    else cell.Append(c);
                    // Commas and newlines inside quotes go to Append, which is how one cell can
                    // span several lines.
                    continue;
                }
                switch (c)
                {
                    case '"': inQuotes = true; any = true; break;
                    case ',': row.Add(cell.ToString()); cell.Length = 0; any = true; break;
                    // A carriage return outside quotes is dropped, so CRLF and LF files parse
                    // alike; one inside quotes is kept.
                    case '\r': break;
                    case '\n':
                        if (any || cell.Length > 0) row.Add(cell.ToString());
                        rows.Add(row);
                        row = new CsvRow(); cell.Length = 0; any = false;
                        break;
                    default: cell.Append(c); any = true; break;
                }
            }
            // The last line need not end in a newline. A final newline leaves any false and the
            // cell empty, so no extra empty row is added at the end.
            if (any || cell.Length > 0) { row.Add(cell.ToString()); rows.Add(row); }
            return rows;
        }

        // "1|2.5|3" (also ';' or ',') into numbers; unreadable parts become 0.
        public static float[] ToFloatArray(string str)
        {
            string[] parts = ToStringArray(str);
            float[] values = new float[parts.Length];
            // TryParse leaves 0 for a part it can't read, so "1|x|3" gives [1, 0, 3]. The
            // invariant culture makes "2.5" parse the same whatever the device locale.
            for (int i = 0; i < parts.Length; i++)
                float.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]);
            return values;
        }

        public static int[] ToIntArray(string str)
        {
            string[] parts = ToStringArray(str);
            int[] values = new int[parts.Length];
            // Integer parsing rejects decimals, so "2.5" becomes 0 here.
            for (int i = 0; i < parts.Length; i++)
                int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]);
            return values;
        }

        public static string[] ToStringArray(string str)
        {
            if (string.IsNullOrEmpty(str)) return new string[0];
            // RemoveEmptyEntries drops empty parts, so "1||2" gives two values rather than three
            // with a 0.
            return str.Split(ArraySeparators, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
