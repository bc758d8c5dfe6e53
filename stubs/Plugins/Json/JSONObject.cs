// Stand-in for the global JSONObject library (old v1 API, with the game's added
// `classnameexception` field): a JSON tree node that parses and prints JSON text.
// ToString() gives the node as JSON: a string node with its quotes, a number bare, a bool as
// true/false. `str` holds a string node's bare text.
using System.Collections.Generic;
using System.Text;
using SimpleJson;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type = Type.NULL;
    /// <summary>Children of an object (in the order of keys) or of an array.</summary>
    public List<JSONObject> list;
    /// <summary>Field names of an object.</summary>
    public List<string> keys;
    /// <summary>The text of a string node.</summary>
    public string str;
    public double n;
    public bool b;
    /// <summary>Name of the class that parses this node, set by the game for its error reports.</summary>
    public string classnameexception;

    public JSONObject() { }

    public JSONObject(Type t)
    {
        type = t;
        if (t == Type.ARRAY || t == Type.OBJECT) list = new List<JSONObject>();
        if (t == Type.OBJECT) keys = new List<string>();
    }

    /// <summary>Parses JSON text. Text that is not JSON gives a NULL node (logged when strict).</summary>
    public JSONObject(string str, bool strict = false)
    {
        object value;
        try
        {
            value = JsonText.Parse(str ?? "");
        }
        catch (System.Text.Json.JsonException e)
        {
            if (strict) UnityEngine.Debug.LogWarning("JSONObject: not JSON: " + e.Message);
            return;
        }
        From(value);
    }

    static JSONObject Of(object value)
    {
        JSONObject node = new JSONObject();
        node.From(value);
        return node;
    }

    void From(object value)
    {
        if (value is JsonObject obj)
        {
            type = Type.OBJECT;
            list = new List<JSONObject>();
            keys = new List<string>();
            foreach (KeyValuePair<string, object> kv in obj)
            {
                keys.Add(kv.Key);
                list.Add(Of(kv.Value));
            }
        }
        else if (value is JsonArray arr)
        {
            type = Type.ARRAY;
            list = new List<JSONObject>();
            foreach (object item in arr) list.Add(Of(item));
        }
        else if (value is string s) { type = Type.STRING; str = s; }
        else if (value is bool bo) { type = Type.BOOL; b = bo; }
        else if (value is long l) { type = Type.NUMBER; n = l; }
        else if (value is double d) { type = Type.NUMBER; n = d; }
        else type = Type.NULL;
    }

    /// <summary>Number of fields of an object or items of an array; 0 for other nodes.</summary>
    public int Count
    {
        get { return list == null ? 0 : list.Count; }
    }

    public JSONObject this[int index]
    {
        get { return list == null ? null : list[index]; }
        set { if (list != null) list[index] = value; }
    }

    public JSONObject this[string index]
    {
        get { return GetField(index); }
        set { SetField(index, value); }
    }

    public JSONObject GetField(string name)
    {
        if (type != Type.OBJECT || keys == null) return null;
        int i = keys.IndexOf(name);
        return i < 0 ? null : list[i];
    }

    void SetField(string name, JSONObject obj)
    {
        int i = type == Type.OBJECT && keys != null ? keys.IndexOf(name) : -1;
        if (i >= 0) list[i] = obj ?? new JSONObject();
        else AddField(name, obj);
    }

    public void AddField(string name, bool val)
    {
        AddField(name, new JSONObject { type = Type.BOOL, b = val });
    }

    public void AddField(string name, int val)
    {
        AddField(name, new JSONObject { type = Type.NUMBER, n = val });
    }

    /// <summary>Adds a field; a node that is not an object becomes one (an array's items keep
    /// their indexes as names).</summary>
    public void AddField(string name, JSONObject obj)
    {
        if (type != Type.OBJECT)
        {
            keys = new List<string>();
            if (type == Type.ARRAY && list != null)
                for (int i = 0; i < list.Count; i++) keys.Add(i.ToString());
            else
                list = new List<JSONObject>();
            type = Type.OBJECT;
        }
        keys.Add(name);
        list.Add(obj ?? new JSONObject());
    }

    /// <summary>The node as JSON text; pretty puts each item on its own indented line.</summary>
    public string print(bool pretty = false)
    {
        StringBuilder sb = new StringBuilder();
        Print(sb, pretty, 0);
        return sb.ToString();
    }

    void Print(StringBuilder sb, bool pretty, int depth)
    {
        switch (type)
        {
            case Type.STRING: JsonText.WriteString(str ?? "", sb); break;
            case Type.NUMBER: JsonText.WriteNumber(n, sb); break;
            case Type.BOOL: sb.Append(b ? "true" : "false"); break;
            case Type.OBJECT:
            case Type.ARRAY:
                bool isObject = type == Type.OBJECT;
                sb.Append(isObject ? '{' : '[');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0) sb.Append(',');
                    if (pretty) sb.Append('\n').Append('\t', depth + 1);
                    if (isObject)
                    {
                        JsonText.WriteString(keys[i], sb);
                        sb.Append(pretty ? " : " : ":");
                    }
                    if (list[i] == null) sb.Append("null");
                    else list[i].Print(sb, pretty, depth + 1);
                }
                if (pretty && list.Count > 0) sb.Append('\n').Append('\t', depth);
                sb.Append(isObject ? '}' : ']');
                break;
            default: sb.Append("null"); break;
        }
    }

    public override string ToString()
    {
        return print();
    }
}
