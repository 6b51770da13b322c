// Stands in for JSONObject, the asset-store JSON class that AppOfferJsonLoader uses. The parsing
// is handed to System.Text.Json; only the members the loader calls are here.
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// One JSON value: an object read by key, an array read through list, or a plain value.
/// </summary>
public class JSONObject
{
    private readonly JsonElement element;

    /// <summary>
    /// The items of an array; null for any other value.
    /// </summary>
    public List<JSONObject> list;

    public JSONObject(string text) : this(Parse(text))
    {
    }

    private JSONObject(JsonElement value)
    {
        element = value;
        if (value.ValueKind == JsonValueKind.Array)
        {
            list = new List<JSONObject>();
            foreach (JsonElement item in value.EnumerateArray())
            {
                list.Add(new JSONObject(item));
            }
        }
    }

    private static JsonElement Parse(string text)
    {
        using (JsonDocument document = JsonDocument.Parse(text))
        {
            return document.RootElement.Clone();
        }
    }

    public JSONObject this[string key]
    {
        get { return new JSONObject(element.GetProperty(key)); }
    }

    /// <summary>
    /// A string value prints with its quotes; any other value prints as its JSON text.
    /// </summary>
    public override string ToString()
    {
        if (element.ValueKind == JsonValueKind.String)
        {
            return "\"" + element.GetString() + "\"";
        }
        return element.GetRawText();
    }
}
