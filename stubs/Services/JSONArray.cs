// Stands in for the JSON helper library (org.json-style JSONArray/JSONObject) that MoreGames uses
// in the global namespace, handing on to System.Text.Json.
using System.Linq;
using System.Text.Json;

public class JSONArray
{
    readonly JsonElement[] items;

    public JSONArray(string text)
    {
        using (JsonDocument document = JsonDocument.Parse(text))
            items = document.RootElement.EnumerateArray().Select(item => item.Clone()).ToArray();
    }

    public int Count()
    {
        return items.Length;
    }

    public JSONObject getJSONObject(int index)
    {
        return new JSONObject(items[index]);
    }
}

public class JSONObject
{
    readonly JsonElement element;

    internal JSONObject(JsonElement element)
    {
        this.element = element;
    }

    public string toString()
    {
        return element.GetRawText();
    }
}
