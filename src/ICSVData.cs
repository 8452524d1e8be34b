using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// A table read from Resources/Data/&lt;name&gt;.csv: the first row names the columns, the first column
/// holds each row's ID. Cells may be quoted ("a, b" and "" for a quote).
/// </summary>
public class ICSVData<T> : SingletonBase<T> where T : ICSVData<T>, new()
{
    private readonly Dictionary<string, Dictionary<string, string>> rows = new Dictionary<string, Dictionary<string, string>>();
    private readonly List<string> idList = new List<string>();

    public int DataRow
    {
        get { return idList.Count; }
    }

    public int GetDataRow()
    {
        return idList.Count;
    }

    public List<string> GetIDList()
    {
        return idList;
    }

    public void InitData(string tableName)
    {
        rows.Clear();
        idList.Clear();
        List<List<string>> table = Parse(Resources.Load<TextAsset>("Data/" + tableName).text);
        List<string> columns = table[0];
        for (int r = 1; r < table.Count; r++)
        {
            Dictionary<string, string> row = new Dictionary<string, string>();
            for (int c = 1; c < columns.Count && c < table[r].Count; c++)
            {
                row[columns[c]] = table[r][c];
            }
            rows[table[r][0]] = row;
            idList.Add(table[r][0]);
        }
    }

    /// <summary>
    /// The cell's text; "" when the row or column does not exist.
    /// </summary>
    public string GetProperty(string column, string id)
    {
        Dictionary<string, string> row;
        string value;
        if (rows.TryGetValue(id, out row) && row.TryGetValue(column, out value))
        {
            return value;
        }
        return string.Empty;
    }

    public string GetProperty(string column, int id)
    {
        return GetProperty(column, id.ToString());
    }

    /// <summary>
    /// -1 for an empty cell.
    /// </summary>
    public int GetPropertyToInt(string column, int id)
    {
        string value = GetProperty(column, id);
        return value == string.Empty ? -1 : int.Parse(value, CultureInfo.InvariantCulture);
    }

    public float GetPropertyToFloat(string column, int id)
    {
        string value = GetProperty(column, id);
        return value == string.Empty ? -1 : float.Parse(value, CultureInfo.InvariantCulture);
    }

    private static List<List<string>> Parse(string text)
    {
        List<List<string>> table = new List<List<string>>();
        List<string> row = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool quoted = false;
        text = text.TrimStart('\uFEFF') + "\n";
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c != '"')
                {
                    cell.Append(c);
                }
                else if (i + 1 < text.Length && text[i + 1] == '"')
                {
                    cell.Append('"');
                    i++;
                }
                else
                {
                    quoted = false;
                }
            }
            else if (c == '"')
            {
                quoted = true;
            }
            else if (c == ',')
            {
                row.Add(cell.ToString());
                cell.Clear();
            }
            else if (c == '\r' || c == '\n')
            {
                row.Add(cell.ToString());
                cell.Clear();
                // Blank lines (and the \n of a \r\n pair) end no row.
                if (row.Count > 1 || row[0] != string.Empty)
                {
                    table.Add(row);
                }
                row = new List<string>();
            }
            else
            {
                cell.Append(c);
            }
        }
        return table;
    }
}
