// Stand-in for the NGUI UI kit: Localization, the text table read from a CSV file (a KEY column, then one
// column per language) and looked up in the column of the current language.
using System.Collections.Generic;
using System.Text;

public static class Localization
{
    // key -> (language -> text)
    private static readonly Dictionary<string, Dictionary<string, string>> mTable = new Dictionary<string, Dictionary<string, string>>();

    /// <summary>The column name of the language that Get answers from (e.g. "ENG").</summary>
    public static string language { get; set; }

    /// <summary>Reads the CSV; merge keeps the rows already loaded, otherwise they are replaced.</summary>
    public static bool LoadCSV(byte[] bytes, bool merge)
    {
        if (bytes == null)
        {
            return false;
        }
        List<List<string>> rows = ReadCSV(new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'));
        if (rows.Count == 0 || rows[0].Count < 2 || rows[0][0] != "KEY")
        {
            return false;
        }
        if (!merge)
        {
            mTable.Clear();
        }
        List<string> header = rows[0];
        for (int r = 1; r < rows.Count; r++)
        {
            List<string> row = rows[r];
            if (row.Count == 0 || string.IsNullOrEmpty(row[0]))
            {
                continue;
            }
            if (!mTable.TryGetValue(row[0], out Dictionary<string, string> texts))
            {
                mTable[row[0]] = texts = new Dictionary<string, string>();
            }
            for (int c = 1; c < header.Count && c < row.Count; c++)
            {
                texts[header[c]] = row[c];
            }
        }
        return true;
    }

    /// <summary>The text of the key in the current language, or the key itself when there is none.</summary>
    public static string Get(string key)
    {
        if (key != null && language != null && mTable.TryGetValue(key, out Dictionary<string, string> texts)
            && texts.TryGetValue(language, out string text))
        {
            return text;
        }
        return key;
    }

    /// <summary>Rows of fields; a field in double quotes may hold commas, line breaks and doubled quotes.</summary>
    private static List<List<string>> ReadCSV(string text)
    {
        var rows = new List<List<string>>();
        var row = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        bool rowHasData = false;
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (quoted)
            {
                if (ch == '"')
                {
                    if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else
                {
                    field.Append(ch);
                }
            }
            else if (ch == '"')
            {
                quoted = true;
                rowHasData = true;
            }
            else if (ch == ',')
            {
                row.Add(field.ToString());
                field.Clear();
                rowHasData = true;
            }
            else if (ch == '\n' || ch == '\r')
            {
                if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                {
                    i++;
                }
                if (rowHasData || field.Length > 0)
                {
                    row.Add(field.ToString());
                    rows.Add(row);
                }
                row = new List<string>();
                field.Clear();
                rowHasData = false;
            }
            else
            {
                field.Append(ch);
                rowHasData = true;
            }
        }
        if (rowHasData || field.Length > 0)
        {
            row.Add(field.ToString());
            rows.Add(row);
        }
        return rows;
    }
}
