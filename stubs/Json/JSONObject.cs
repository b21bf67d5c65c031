// Stand-in for the JSONObject library (MelviRia.JSONObject): a JSON value as a tree; objects keep their key
// order and can also be read by position. Parsing is handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace MelviRia
{
    public class JSONObject
    {
        private enum Kind
        {
            Null,
            String,
            Number,
            Bool,
            Object,
            Array
        }

        private Kind mKind = Kind.Null;
        private List<string> mKeys;

        /// <summary>The values of an array, or of an object in key order.</summary>
        public List<JSONObject> list;

        /// <summary>A string's text (unquoted); for a number or bool, its text as written ("12", "true").</summary>
        public string str;

        /// <summary>A number's value.</summary>
        public float n;

        public JSONObject()
        {
        }

        public JSONObject(string str) : this(str, -2, false, false)
        {
        }

        /// <summary>Parses JSON text; text that is not JSON gives a null value. The depth and strictness
        /// settings are not needed here.</summary>
        public JSONObject(string str, int maxDepth, bool storeExcessLevels, bool strict)
        {
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(str, JsonText.Options))
                {
                    Read(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                mKind = Kind.Null;
                mKeys = null;
                list = null;
                this.str = null;
            }
        }

        private JSONObject(JsonElement e)
        {
            Read(e);
        }

        private void Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    mKind = Kind.Object;
                    mKeys = new List<string>();
                    list = new List<JSONObject>();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        mKeys.Add(p.Name);
                        list.Add(new JSONObject(p.Value));
                    }
                    break;
                case JsonValueKind.Array:
                    mKind = Kind.Array;
                    list = new List<JSONObject>();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        list.Add(new JSONObject(item));
                    }
                    break;
                case JsonValueKind.String:
                    mKind = Kind.String;
                    str = e.GetString();
                    break;
                case JsonValueKind.Number:
                    mKind = Kind.Number;
                    str = e.GetRawText();
                    n = (float)e.GetDouble();
                    break;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    mKind = Kind.Bool;
                    str = e.ValueKind == JsonValueKind.True ? "true" : "false";
                    break;
            }
        }

        /// <summary>The number of values in an array or object; 0 for anything else.</summary>
        public int Count
        {
            get { return list != null ? list.Count : 0; }
        }

        /// <summary>The value at a position of an array or object, or null.</summary>
        public JSONObject this[int index]
        {
            get { return list != null && index >= 0 && index < list.Count ? list[index] : null; }
        }

        public JSONObject this[string key]
        {
            get { return GetField(key); }
        }

        /// <summary>The value of an object's key, or null.</summary>
        public JSONObject GetField(string key)
        {
            int index = mKeys != null ? mKeys.IndexOf(key) : -1;
            return index >= 0 ? list[index] : null;
        }

        /// <summary>Appends a string; a value that is not an array becomes one.</summary>
        public void Add(string value)
        {
            if (mKind != Kind.Array)
            {
                mKind = Kind.Array;
                mKeys = null;
                list = list ?? new List<JSONObject>();
                str = null;
            }
            list.Add(new JSONObject { mKind = Kind.String, str = value });
        }

        /// <summary>The value as JSON text.</summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        private void Write(StringBuilder sb)
        {
            switch (mKind)
            {
                case Kind.Object:
                    sb.Append('{');
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (i > 0)
                        {
                            sb.Append(',');
                        }
                        JsonText.Quote(sb, mKeys[i]);
                        sb.Append(':');
                        list[i].Write(sb);
                    }
                    sb.Append('}');
                    break;
                case Kind.Array:
                    sb.Append('[');
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (i > 0)
                        {
                            sb.Append(',');
                        }
                        list[i].Write(sb);
                    }
                    sb.Append(']');
                    break;
                case Kind.String:
                    JsonText.Quote(sb, str);
                    break;
                case Kind.Number:
                case Kind.Bool:
                    sb.Append(str);
                    break;
                default:
                    sb.Append("null");
                    break;
            }
        }
    }
}
