// Replacement of the MiniJSON script (not MiniJSON itself): the two calls the game makes, with the JSON read and
// written by System.Text.Json. Objects come back as Hashtable, arrays as ArrayList, numbers as double.
using System.Collections;
using System.Text.Json;

public static class MiniJSON
{
    /// <summary>
    /// Null when the text is not JSON.
    /// </summary>
    public static object jsonDecode(string json)
    {
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return ToObject(doc.RootElement);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    public static string jsonEncode(object value)
    {
        return JsonSerializer.Serialize(value);
    }

    private static object ToObject(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable table = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject())
                    table[p.Name] = ToObject(p.Value);
                return table;
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in e.EnumerateArray())
                    list.Add(ToObject(item));
                return list;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }
}
