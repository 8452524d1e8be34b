/*
 * Reads a comma-separated text asset into rows keyed by ID and column name, and answers cell
 * lookups. A subclass calls InitData with its table name, normally from its constructor, then
 * builds typed getters on GetProperty. Parse splits the text into lines and cells. InitData stores
 * each row's cells under the header's names, keyed by the first cell, and records IDs in file
 * order. Missing cells read as "", and the numeric getters turn that into -1.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A table read from Resources/Data/&lt;name&gt;.csv: the first row names the columns, the first column
/// holds each row's ID.
/// </summary>
public class ICSVData<T> : SingletonBase<T> where T : ICSVData<T>, new()
{
    /// <summary>
    /// Maps row ID to a map of column name to cell text. The ID column itself is not stored in the
    /// row.
    /// </summary>
    private readonly Dictionary<string, Dictionary<string, string>> rows = new Dictionary<string, Dictionary<string, string>>();
    /// <summary>
    /// IDs are kept in file order. A repeated ID replaces the earlier row in rows but is listed
    /// again here, so DataRow counts it twice.
    /// </summary>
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
            // A short row just lacks its trailing columns, which then read as "". Cells beyond the
            // header are dropped.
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
        // An empty or missing cell gives -1, which cannot be told apart from a cell that holds -1.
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
        // Only '\n' splits lines and empty lines are skipped. There is no quoting, so every comma
        // separates cells.
        foreach (string line in text.Split('\n'))
        {
            if (line != string.Empty)
            {
                table.Add(new List<string>(line.Split(',')));
            }
        }
        return table;
    }
}
