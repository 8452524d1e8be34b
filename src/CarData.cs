using System.Globalization;
using UnityEngine;
using Telretor;
using Telretor.Application.Managers;

/// <summary>
/// 车数据
/// </summary>

public class CarData : ICSVData<CarData>
{
	public CarData() : base()
	{
		InitData("CarData");
	}
	/// <summary>
	/// The cells are read with the invariant culture, so a '.' is the decimal point on any device.
	/// </summary>
	public float getSpeed(int id)
	{
		return float.Parse(GetProperty("speed",id), CultureInfo.InvariantCulture);
	}
	public float getControl(int id)
	{
		return float.Parse(GetProperty("control",id), CultureInfo.InvariantCulture);
	}
	
	/// <summary>
	/// Takes the id as a string, unlike the other getters here.
	/// </summary>
	public string GetName(string Id)
	{
		return GetProperty("name", Id);
	}


    /// <summary>
    /// 车icon
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetIcon(int id)
    {
        return GetProperty("icon", id);
    }

    /// <summary>
    /// 解锁金币购买等级
    /// </summary>
    public int GetUnLockBuyGoldLevel(int id)
    {
        return GetPropertyToInt("unlock_buy_gold_level", id);
    }

    /// <summary>
    /// 购买金币
    /// </summary>
    public decimal GetBuyGold(int id)
    {
        // Gold amounts are parsed as decimal, which keeps large values exact. A cell that is not a
        // number throws FormatException.
        return decimal.Parse(GetProperty("buy_gold", id), CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// 购买增加的金币
    /// </summary>
    public float GetAddGold(int id)
    {
        return GetPropertyToFloat("add_gold", id);
    }

    /// <summary>
    /// 解锁钻石购买等级
    /// </summary>
    public int GetUnLockBuyDiamondLevel(int id)
    {
        return GetPropertyToInt("unlock_buy_diamond_level", id);
    }

    /// <summary>
    /// 购买钻石
    /// </summary>
    public int GetBuyDiamond(int id) {
        return GetPropertyToInt("buy_diamond", id);
    }

    /// <summary>
    /// 奖励车所需等级
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetBonusCarLevel(int id) {
        return GetPropertyToInt("bonusCar_level", id);
    }

    /// <summary>
    /// 输出每次金币
    /// </summary>
    public decimal GetOutPutGoldSecond(int id)
    {
        return decimal.Parse(GetProperty("output_gold_second", id), CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// 融合给的经验
    /// </summary>
    public int GetMergeExp(int id)
    {
        return GetPropertyToInt("merge_exp", id);
    }
    /// <summary>
    /// 每次金币出现的时间间隔
    /// </summary>
    public int GetGoldInterval(int id)
    {
        return GetPropertyToInt("gold_interval", id);
    }

    /// <summary>
    /// 每次产出金币
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public decimal GetOutputGold(int id)
    {
        return decimal.Parse(GetProperty("output_gold", id), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 秒产出金币
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public decimal GetOutputGoldSecond(int id) {
        return decimal.Parse(GetProperty("output_gold_second", id), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 出售的金币
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public decimal GetSellGold(int id)
    {
        return decimal.Parse(GetProperty("sell_gold", id), CultureInfo.InvariantCulture);
    }
}
