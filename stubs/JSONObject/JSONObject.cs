// Stand-in for the JSONObject library: a small working replacement with only what the game calls.
// It parses real JSON (through System.Text.Json); an object's fields keep their order, and an int
// index reaches them in that order.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }
    public Type type = Type.NULL;
    public List<JSONObject> list = new List<JSONObject>();
    public List<string> keys = new List<string>();
    public string str;
    public double n;
    public long i;
    public bool b;

    public JSONObject() { }
    public JSONObject(string text)
    {
        using (JsonDocument doc = JsonDocument.Parse(text)) Read(doc.RootElement);
    }
    JSONObject(JsonElement e) { Read(e); }

    void Read(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                type = Type.OBJECT;
                foreach (JsonProperty p in e.EnumerateObject()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
                break;
            case JsonValueKind.Array:
                type = Type.ARRAY;
                foreach (JsonElement item in e.EnumerateArray()) list.Add(new JSONObject(item));
                break;
            case JsonValueKind.Number: type = Type.NUMBER; n = e.GetDouble(); i = (long)n; break;
            case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
            case JsonValueKind.True:
            case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
        }
    }

    public int Count => list.Count;
    public JSONObject this[int index] => list[index];
    public JSONObject this[string name] { get { int k = keys.IndexOf(name); return k < 0 ? null : list[k]; } }

    public void AddField(string name, int value) => AddField(name, new JSONObject { type = Type.NUMBER, n = value, i = value });
    public void AddField(string name, JSONObject obj)
    {
        type = Type.OBJECT;
        keys.Add(name);
        list.Add(obj);
    }
}
