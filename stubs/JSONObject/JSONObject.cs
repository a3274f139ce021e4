// Stand-in for the JSONObject library: a small working replacement with only what the game calls.
// It parses real JSON (through System.Text.Json) and keeps what the game reads: objects (fields in
// their order, an int index reaching them in that order), arrays and numbers (whole in i, float in f).
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
    public List<JSONObject> list = new List<JSONObject>();
    public List<string> keys = new List<string>();
    public long i;
    public float f;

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
                foreach (JsonProperty p in e.EnumerateObject()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
                break;
            case JsonValueKind.Array:
                foreach (JsonElement item in e.EnumerateArray()) list.Add(new JSONObject(item));
                break;
            case JsonValueKind.Number: double number = e.GetDouble(); i = (long)number; f = (float)number; break;
        }
    }

    public int Count => list.Count;
    public JSONObject this[int index] => list[index];
    public JSONObject this[string name] { get { int k = keys.IndexOf(name); return k < 0 ? null : list[k]; } }

    public void AddField(string name, int value) => AddField(name, new JSONObject { i = value });
    public void AddField(string name, float value) => AddField(name, new JSONObject { i = (long)value, f = value });
    // Sets field from the named number, and leaves it as it was when the object has no such field.
    public void GetField(ref float field, string name)
    {
        if (this[name] is JSONObject value) field = value.f;
    }
    public void AddField(string name, JSONObject obj)
    {
        keys.Add(name);
        list.Add(obj);
    }
}
