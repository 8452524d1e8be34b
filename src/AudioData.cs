/*
 * Reads string columns of the "AudioData" table by row id. RefreshData reloads the table.
 */
using UnityEngine;
using Telretor;
using Telretor.Application.Managers;

/// <summary>
/// Audio数据
/// </summary>

public class AudioData : ICSVData<AudioData>
{
    public AudioData() : base()
    {
        InitData("AudioData");
    }

    public void RefreshData()
    {
        InitData("AudioData");
    }

    public string GetName(int Id)
    {
        return GetProperty("Name", Id);
    }

    public string GetCategory(int Id)
    {
        return GetProperty("Category", Id);
    }

    public string GetItem(int Id)
    {
        return GetProperty("Item", Id);
    }

    public string GetSubItem(int Id)
    {
        return GetProperty("SubItem", Id);
    }

    public bool GetLoopMode(int Id)
    {
        // bool.Parse accepts only "true" or "false" in any letter case. Any other cell text,
        // including an empty cell, throws a FormatException.
        return bool.Parse(GetProperty("LoopMode", Id));
    }
}
