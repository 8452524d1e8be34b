/*
 * Reads ad-car rows from the "AdsCarData" table by id. Each getter returns up to five values as a
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using Telretor;
using Telretor.Application.Managers;


/// <summary>
/// AdsCar数据
/// </summary>

public class AdsCarData : ICSVData<AdsCarData>
{
    public AdsCarData() : base()
    {
        InitData("AdsCarData");
    }

    public List<int> GetRandomWeightList(int id)
    {
        List<int> tempList = new List<int>();
        // The loop builds the column names "random_weight_01" to "random_weight_05". Any cell that
        // reads -1 is left out, so a list can hold fewer than five values. The weight and level
        // lists only line up by index when the same columns are skipped in both.
        for (int i = 1; i <= 5; i++)
        {
            int temp = GetPropertyToInt("random_weight_0" + i, id);
            if (temp != -1) {
                tempList.Add(temp);
            }
        }
        return tempList;
    }

    public List<int> GetRandomLevelList(int id)
    {
        List<int> tempList = new List<int>();
        for (int i = 1; i <= 5; i++)
        {
            int temp = GetPropertyToInt("random_level_0" + i, id);
            if (temp != -1)
            {
                tempList.Add(temp);
            }
        }
        return tempList;
    }
}
