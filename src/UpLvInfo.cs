/*
 * Upgrade-level data for fire power and fire rate, plus the parser for one table row.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 升级信息
/// </summary>
[System.Serializable]
public class UpLvInfo
{
    [Header("等级-1")]
    public int ID;
    [Header("火力值")]
    public int FireValue;
    [Header("火力升级价格")]
    public int FirePrice;
    [Header("射速值")]
    public int Rate;//射速
    [Header("射击间隔CD")]
    public float RateCD;//大于等于0.1
    [Header("射击数量")]
    public int RateNum;//1到3
    [Header("射速升级价格")]
    public int RatePrice;

    /// <summary>
    /// Reads seven cells: ID, FireValue, FirePrice, Rate, RateCD, RateNum, RatePrice; a cell that
    /// fails to parse stays 0. For example, "0.25" in the fifth cell gives RateCD 0.25, while "abc"
    /// gives 0.
    /// </summary>
    public static UpLvInfo Parse(List<string> list)
    {
        UpLvInfo temp = new UpLvInfo();
        int.TryParse(list[0], out temp.ID);
        int.TryParse(list[1], out temp.FireValue);
        int.TryParse(list[2], out temp.FirePrice);
        int.TryParse(list[3], out temp.Rate);
        // The table writes decimals with a dot, whatever the device's culture.
        float.TryParse(list[4], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out temp.RateCD);
        int.TryParse(list[5], out temp.RateNum);
        int.TryParse(list[6], out temp.RatePrice);
        return temp;
    }
}
