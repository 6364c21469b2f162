/*
 * Upgrade table asset: reset rebuilds the row list from parsed string rows, and GetInfo finds a
 * level by ID through a dictionary built from that list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpLVConfig : AbstractConfig
{
    private Dictionary<int, UpLvInfo> _dict;
    [SerializeField]
    public List<UpLvInfo> _upLvInfo;
    string key = "UpLVConfig";


    public override void reset(List<List<string>> data)
    {
        if (_upLvInfo == null)
            _upLvInfo = new List<UpLvInfo>();
        else
            _upLvInfo.Clear();

        foreach (List<string> item in data)
        {
            _upLvInfo.Add(UpLvInfo.Parse(item));
        }
    }

    /// <summary>
    /// Empty override, so the base never builds the dictionary on enable; GetInfo builds it on
    /// first use.
    /// </summary>
    public override void OnEnable()
    {
       
    }

    public UpLvInfo GetInfo(int index)
    {
        if (_dict == null)
            initDict();
        return _dict[index];
    }

    protected override void initDict()
    {
        if (_dict == null)
            _dict = new Dictionary<int, UpLvInfo>();
        else
            _dict.Clear();
        foreach (UpLvInfo item in _upLvInfo)
        {
            // Rows that share an ID collapse to the last one; asking for an absent ID throws
            // KeyNotFoundException.
            _dict[item.ID] = item;
        }
    }

    protected override void generalList()
    {

    }
}
