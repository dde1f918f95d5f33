// Stand-in for the classic MiniJSON helper: JSON text to Hashtable/ArrayList/double/string/bool/null and back, through System.Text.Json.
using System;
using System.Collections;
using System.Text.Encodings.Web;
using System.Text.Json;

public class MiniJSON
{
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static object jsonDecode(string json)
    {
        if (json == null) return null;
        try { using var doc = JsonDocument.Parse(json); return Convert(doc.RootElement); }
        catch (JsonException) { return null; }
    }

    static object Convert(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object: var h = new Hashtable(); foreach (var p in e.EnumerateObject()) h[p.Name] = Convert(p.Value); return h;
            case JsonValueKind.Array: var a = new ArrayList(); foreach (var v in e.EnumerateArray()) a.Add(Convert(v)); return a;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }

    public static string jsonEncode(object json)
    {
        try { return JsonSerializer.Serialize(json, options); }
        catch (NotSupportedException) { return null; }
    }
}
