// Stand-in for the Core library's Mapping, Inventory and MiniJson helpers (small working
// replacement): JSON to and from a Hashtable (objects as Hashtable, arrays as ArrayList, whole
// numbers as long), parsed and written through System.Text.Json.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Core
{
    public static class MiniJsonExtensions
    {
        public static Hashtable hashtableFromJson(this string json)
        {
            if (string.IsNullOrEmpty(json)) return new Hashtable();
            using (var doc = JsonDocument.Parse(json))
                return FromElement(doc.RootElement) as Hashtable;
        }

        static object FromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var table = new Hashtable();
                    foreach (var p in e.EnumerateObject()) table[p.Name] = FromElement(p.Value);
                    return table;
                case JsonValueKind.Array:
                    var list = new ArrayList();
                    foreach (var x in e.EnumerateArray()) list.Add(FromElement(x));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt64(out var l) ? (object)l : e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        internal static string ToJson(object value)
        {
            var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                Write(w, value);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        static void Write(Utf8JsonWriter w, object value)
        {
            switch (value)
            {
                case null: w.WriteNullValue(); break;
                case string s: w.WriteStringValue(s); break;
                case bool b: w.WriteBooleanValue(b); break;
                case IDictionary d:
                    w.WriteStartObject();
                    foreach (DictionaryEntry entry in d) { w.WritePropertyName(entry.Key.ToString()); Write(w, entry.Value); }
                    w.WriteEndObject();
                    break;
                case IEnumerable items:
                    w.WriteStartArray();
                    foreach (var x in items) Write(w, x);
                    w.WriteEndArray();
                    break;
                case float f when f == Math.Floor(f): w.WriteNumberValue((long)f); break;
                case double f when f == Math.Floor(f): w.WriteNumberValue((long)f); break;
                case IConvertible c when !(c is char): w.WriteNumberValue(c.ToDecimal(CultureInfo.InvariantCulture)); break;
                default: w.WriteStringValue(value.ToString()); break;
            }
        }
    }

    /// <summary>String keys to JSON values.</summary>
    public class Mapping
    {
        readonly Hashtable data = new Hashtable();

        public void Set(string key, object value) { data[key] = value; }
        public string Query(string key, string def) { return data[key] is object v ? v.ToString() : def; }

        public int QueryInt(string key, int def)
        {
            var v = data[key];
            if (v == null) return def;
            return v is string s ? (int.TryParse(s, out var n) ? n : def) : Convert.ToInt32(v, CultureInfo.InvariantCulture);
        }

        public void Absorb(Hashtable h) { if (h != null) foreach (DictionaryEntry e in h) data[e.Key] = e.Value; }
        public void Absorb(Mapping m) { Absorb(m.data); }
        public void Clear() { data.Clear(); }
        public string toJson() { return MiniJsonExtensions.ToJson(data); }
    }

    /// <summary>An owned item; pets use it with their weight as quantity.</summary>
    public class Inventory
    {
        public long id;
        public string name;
        public int quantity;
        public Mapping customData = new Mapping();

        /// <summary>The nickname kept in customData under "n", else the name.</summary>
        public string showName { get { return customData.Query("n", name); } }
    }
}
