/*
 * Reads card rows from the "CardData" table by id. Level, type, value and price cells are parsed
 * into numbers on every call.
 */
using UnityEngine;
using Telretor;
using Telretor.Application.Managers;

/// <summary>
/// Card数据
/// </summary>

public class CardData : ICSVData<CardData>
{
    public CardData() : base()
    {
        InitData("CardData");
    }
    
    public string GetName(int id)
    {
        return GetProperty("name", id);
    }


    public string GetDesc(int id)
    {
        return GetProperty("desc", id);
    }

    public int GetLevel(int Id)
    {
        // int.Parse throws on an empty or non-numeric cell.
        return int.Parse(GetProperty("level", Id));
    }
	/// <summary>
	/// This overload takes an id. The parameterless object.GetType() is still available beside it.
	/// </summary>
	public int GetType(int Id)
    {
        return int.Parse(GetProperty("type", Id));
    }
    public int GetValue(int Id)
    {
        return int.Parse(GetProperty("value", Id));
    }
    
    public long GetPrice(int Id)
    {
        // Price is parsed as a long, so values beyond the int range still fit.
        return long.Parse(GetProperty("price", Id));
    }
    

    public string GetIcon(int Id)
    {
        return GetProperty("icon", Id);
    }
}
