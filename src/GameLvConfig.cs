/*
 * Level table asset: reset rebuilds the row list from parsed string rows, and GetInfo finds a
 * level by ID through a dictionary built from that list.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameLvConfig : AbstractConfig
{
    private Dictionary<int, GameLvInfo> _dict;
    [SerializeField]
    public List<GameLvInfo> _gameLvInfo;
    string key = "GameLvConfig";

    public override void reset(List<List<string>> data)
    {
        if (_gameLvInfo == null)
            _gameLvInfo = new List<GameLvInfo>();
        else
            _gameLvInfo.Clear();

        foreach (List<string> item in data)
        {
            _gameLvInfo.Add(GameLvInfo.Parse(item));
        }
    }

    /// <summary>
    /// Empty override, so the base never builds the dictionary on enable; GetInfo builds it on
    /// first use instead.
    /// </summary>
    public override void OnEnable()
    {

    }

    public GameLvInfo GetInfo(int index)
    {
        if (_dict == null)
            initDict();
        return _dict[index];
    }

    protected override void initDict()
    {
        if (_dict == null)
            _dict = new Dictionary<int, GameLvInfo>();
        else
            _dict.Clear();
        foreach (GameLvInfo item in _gameLvInfo)
        {
            // Rows that share an ID collapse to the last one; asking GetInfo for an absent ID
            // throws KeyNotFoundException.
            _dict[item.ID] = item;
        }
    }

    protected override void generalList()
    {

    }
}
