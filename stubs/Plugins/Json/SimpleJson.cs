// Stand-in for the SimpleJson library that the Pomelo client uses: JsonObject (a string-keyed
// dictionary written out as JSON text) and JsonArray, plus the JSON reading and writing they need.
// Also gives the namespace SimpleJSON, which the game imports without using a type from it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace SimpleJson
{
    public class JsonObject : IDictionary<string, object>
    {
        readonly Dictionary<string, object> members = new Dictionary<string, object>();

        /// <summary>
        /// This stub gives only a string indexer, unlike SimpleJson's JsonObject, which also reads
        /// a member by its position through an int indexer.
        /// </summary>
        public object this[string key]
        {
            get { return members[key]; }
            set { members[key] = value; }
        }

        public ICollection<string> Keys { get { return members.Keys; } }
        public ICollection<object> Values { get { return members.Values; } }
        public int Count { get { return members.Count; } }
        public bool IsReadOnly { get { return false; } }

        public void Add(string key, object value) { members.Add(key, value); }
        public bool ContainsKey(string key) { return members.ContainsKey(key); }
        public bool Remove(string key) { return members.Remove(key); }
        public bool TryGetValue(string key, out object value) { return members.TryGetValue(key, out value); }
        public void Add(KeyValuePair<string, object> item) { members.Add(item.Key, item.Value); }
        public void Clear() { members.Clear(); }
        public bool Contains(KeyValuePair<string, object> item) { return ((ICollection<KeyValuePair<string, object>>)members).Contains(item); }
        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) { ((ICollection<KeyValuePair<string, object>>)members).CopyTo(array, arrayIndex); }
        public bool Remove(KeyValuePair<string, object> item) { return ((ICollection<KeyValuePair<string, object>>)members).Remove(item); }
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { return members.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return members.GetEnumerator(); }

        /// <summary>The object as JSON text.</summary>
        public override string ToString() { return JsonText.Write(this); }
    }

    public class JsonArray : List<object>
    {
        public override string ToString() { return JsonText.Write(this); }
    }

    /// <summary>
    /// JSON text to and from plain values: objects are JsonObject, arrays JsonArray, whole numbers
    /// long, other numbers double, and strings, bools and null as themselves.
    /// </summary>
    internal static class JsonText
    {
        static readonly JsonDocumentOptions Options = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip,
        };

        /// <summary>Parses JSON text; throws JsonException when the text is not JSON.</summary>
        public static object Parse(string text)
        {
            using (JsonDocument doc = JsonDocument.Parse(text, Options))
                return FromElement(doc.RootElement);
        }

        static object FromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JsonProperty p in e.EnumerateObject()) obj[p.Name] = FromElement(p.Value);
                    return obj;
                case JsonValueKind.Array:
                    JsonArray arr = new JsonArray();
                    foreach (JsonElement item in e.EnumerateArray()) arr.Add(FromElement(item));
                    return arr;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number:
                    long l;
                    if (e.TryGetInt64(out l)) return l;
                    return e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static string Write(object value)
        {
            StringBuilder sb = new StringBuilder();
            Write(value, sb);
            return sb.ToString();
        }

        static void Write(object value, StringBuilder sb)
        {
            if (value == null) { sb.Append("null"); return; }
            if (value is string s) { WriteString(s, sb); return; }
            if (value is bool b) { sb.Append(b ? "true" : "false"); return; }
            if (value is char c) { WriteString(c.ToString(), sb); return; }
            if (value is Enum) { WriteString(value.ToString(), sb); return; }
            if (value is float f)
            {
                if (float.IsNaN(f) || float.IsInfinity(f)) sb.Append("null");
                else sb.Append(f.ToString("R", CultureInfo.InvariantCulture));
                return;
            }
            if (value is double d) { WriteNumber(d, sb); return; }
            if (value is IFormattable && value.GetType().IsPrimitive || value is decimal)
            {
                sb.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
                return;
            }
            if (value is IDictionary map)
                value = map.Cast<DictionaryEntry>()
                    .Select(e => new KeyValuePair<string, object>(Convert.ToString(e.Key, CultureInfo.InvariantCulture), e.Value));
            if (value is IEnumerable<KeyValuePair<string, object>> dict)
            {
                sb.Append('{');
                bool first = true;
                foreach (KeyValuePair<string, object> kv in dict)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    WriteString(kv.Key, sb);
                    sb.Append(':');
                    Write(kv.Value, sb);
                }
                sb.Append('}');
                return;
            }
            if (value is IEnumerable list)
            {
                sb.Append('[');
                bool first = true;
                foreach (object item in list)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    Write(item, sb);
                }
                sb.Append(']');
                return;
            }
            WriteString(value.ToString(), sb);
        }

        public static void WriteNumber(double d, StringBuilder sb)
        {
            if (double.IsNaN(d) || double.IsInfinity(d)) sb.Append("null");
            else sb.Append(d.ToString("R", CultureInfo.InvariantCulture));
        }

        public static void WriteString(string s, StringBuilder sb)
        {
            sb.Append('"');
            foreach (char ch in s)
            {
                switch (ch)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (ch < ' ') sb.Append("\\u").Append(((int)ch).ToString("x4"));
                        else sb.Append(ch);
                        break;
                }
            }
            sb.Append('"');
        }
    }
}

namespace SimpleJSON
{
    /// <summary>Only there so that the namespace exists for the game's using directive.</summary>
    internal static class NamespaceMarker { }
}
