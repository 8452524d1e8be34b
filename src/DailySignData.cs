/*
 * Reads daily sign-in rewards from the "DailySignData" table. Most getters choose between two sets
 * of columns based on the build's SignInTpye. Variant A reads the columns ending in "2", and any
 * other variant reads the plain columns, so both sets must exist in the table. AwardPropID and
 * ExtraJewel each have a single column that both variants share.
 */
using UnityEngine;



/// <summary>
/// SignIn数据
/// </summary>

public class DailySignData : ICSVData<DailySignData>
{
    public DailySignData() : base()
    {
        InitData("DailySignData");
    }

    public void RefreshData()
    {
        InitData("DailySignData");
    }


    public string GetAwardIconName(int Id)
    {
        string propertyName;
        // The variant is checked on every call rather than stored. A different SignInTpye
        // therefore switches columns from the next call onward.
        if (BuildSetting.Instance.SignInTpye == TestType.A)
        {
            propertyName = "AwardIconName2";
        }
        else {
            propertyName = "AwardIconName";
        }
        return GetProperty(propertyName, Id);
    }

    public int GetAwardPropID(int Id)
    {
        return GetPropertyToInt("AwardPropID", Id);
    }

    public int GetAwardPropCount(int Id)
    {
        string propertyName;
        if (BuildSetting.Instance.SignInTpye == TestType.A)
        {
            propertyName = "AwardPropCount2";
        }
        else
        {
            propertyName = "AwardPropCount";
        }
        return GetPropertyToInt(propertyName, Id);
    }

    /// <summary>
    /// The doubled and tripled amounts come from their own columns and are not computed from the
    /// base count. The table alone decides those amounts.
    /// </summary>
    public int GetAwardPropCountDouble(int Id)
    {
        string propertyName;
        if (BuildSetting.Instance.SignInTpye == TestType.A)
        {
            propertyName = "AwardPropCountDouble2";
        }
        else
        {
            propertyName = "AwardPropCountDouble";
        }
        return GetPropertyToInt(propertyName, Id);
    }

    public int GetAwardPropCountTriple(int Id)
    {
        string propertyName;
        if (BuildSetting.Instance.SignInTpye == TestType.A)
        {
            propertyName = "AwardPropCountTriple2";
        }
        else
        {
            propertyName = "AwardPropCountTriple";
        }
        return GetPropertyToInt(propertyName, Id);
    }

    /// <summary>
    /// The award type also follows the variant, so the same day can grant a different kind of
    /// reward under A.
    /// </summary>
    public int GetAwardType(int id) {
        string propertyName;
        if (BuildSetting.Instance.SignInTpye == TestType.A)
        {
            propertyName = "AwardType2";
        }
        else
        {
            propertyName = "AwardType";
        }
        return GetPropertyToInt(propertyName, id);
    }

    /// <summary>
    /// ExtraJewel has no variant-A column.
    /// </summary>
    public int GetExtraJewel(int id) {
        return GetPropertyToInt("ExtraJewel",id);
    }
}
