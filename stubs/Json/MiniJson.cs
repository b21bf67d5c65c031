// Stand-in for the two MiniJSON copies (ANMiniJSON.Json, TwitterKit.ThirdParty.MiniJSON.Json): JSON text to
// dictionaries, lists, strings, numbers, bools and null, and back; parsing is handed on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

/// <summary>The parts shared by the JSON stand-ins.</summary>
internal static class JsonText
{
    internal static readonly JsonDocumentOptions Options = new JsonDocumentOptions
    {
        AllowTrailingCommas = true,
        CommentHandling = JsonCommentHandling.Skip
    };

    /// <summary>Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, whole numbers long and
    /// other numbers double; text that is not JSON gives null.</summary>
    internal static object Deserialize(string json)
    {
        if (json == null)
        {
            return null;
        }
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json, Options))
            {
                return ToObject(doc.RootElement);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    private static object ToObject(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                var dict = new Dictionary<string, object>();
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    dict[p.Name] = ToObject(p.Value);
                }
                return dict;
            case JsonValueKind.Array:
                var list = new List<object>();
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(ToObject(item));
                }
                return list;
            case JsonValueKind.String:
                return e.GetString();
            case JsonValueKind.Number:
                // A whole number too large for long, or one with an exponent such as 1e5, gives a
                // double here, while MiniJSON reads any number written without a '.' as a long.
                return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }

    internal static string Serialize(object obj)
    {
        var sb = new StringBuilder();
        Write(sb, obj);
        return sb.ToString();
    }

    private static void Write(StringBuilder sb, object obj)
    {
        switch (obj)
        {
            case null:
                sb.Append("null");
                break;
            case string s:
                Quote(sb, s);
                break;
            case bool b:
                sb.Append(b ? "true" : "false");
                break;
            case char c:
                Quote(sb, c.ToString());
                break;
            case IDictionary dict:
                sb.Append('{');
                bool first = true;
                foreach (DictionaryEntry entry in dict)
                {
                    if (!first)
                    {
                        sb.Append(',');
                    }
                    first = false;
                    Quote(sb, entry.Key.ToString());
                    sb.Append(':');
                    Write(sb, entry.Value);
                }
                sb.Append('}');
                break;
            case IList list:
                sb.Append('[');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(',');
                    }
                    Write(sb, list[i]);
                }
                sb.Append(']');
                break;
            case float f:
                sb.Append(f.ToString("R", CultureInfo.InvariantCulture));
                break;
            case double d:
                sb.Append(d.ToString("R", CultureInfo.InvariantCulture));
                break;
            case sbyte _:
            case byte _:
            case short _:
            case ushort _:
            case int _:
            case uint _:
            case long _:
            case ulong _:
            case decimal _:
                // MiniJSON turns a decimal into a double and writes it with "R", so a decimal with
                // more digits than a double holds can come out longer here than from MiniJSON.
                sb.Append(Convert.ToString(obj, CultureInfo.InvariantCulture));
                break;
            default:
                Quote(sb, obj.ToString());
                break;
        }
    }

    /// <summary>A JSON string literal; only quotes, backslashes and control characters are escaped.</summary>
    internal static void Quote(StringBuilder sb, string s)
    {
        sb.Append('"');
        foreach (char c in s)
        {
            switch (c)
            {
                case '"':
                    sb.Append("\\\"");
                    break;
                case '\\':
                    sb.Append("\\\\");
                    break;
                case '\n':
                    sb.Append("\\n");
                    break;
                case '\r':
                    sb.Append("\\r");
                    break;
                case '\t':
                    sb.Append("\\t");
                    break;
                case '\b':
                    sb.Append("\\b");
                    break;
                case '\f':
                    sb.Append("\\f");
                    break;
                default:
                    if (c < ' ')
                    {
                        sb.Append("\\u").Append(((int)c).ToString("x4"));
                    }
                    else
                    {
                        sb.Append(c);
                    }
                    break;
            }
        }
        sb.Append('"');
    }
}

namespace ANMiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            return JsonText.Deserialize(json);
        }
    }
}

namespace TwitterKit.ThirdParty.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            return JsonText.Deserialize(json);
        }

        public static string Serialize(object obj)
        {
            return JsonText.Serialize(obj);
        }
    }
}
