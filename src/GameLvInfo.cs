/*
 * Per-level layout data, plus the parser that turns one table row into it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  每关创建柱子信息
/// </summary>
[System.Serializable]
public class GameLvInfo
{
    public int ID;
    [Header("每关柱子个数")]
    public int LvNum;
    [Header("每关柱子的形状")]
    public int ShapeId;
    [Header("每个柱子上面的层数")]
    public List<int> LvFloor = new List<int>() ;
    [Header("黑色砖块的概率")]
    public int HeiSei;
    [Header("创建反角的类型下标")]
    public List<int> Enemys = new List<int>();
    [Header("反角创建之后需等待的CD")]
    public List<int> CDtime = new List<int>();

    /// <summary>
    /// Expects seven cells in order: ID, LvNum, ShapeId, LvFloor, HeiSei, Enemys, CDtime; fewer
    /// cells throw. Any number that fails to parse becomes 0, since TryParse outputs 0 on failure.
    /// </summary>
    public static GameLvInfo Parse(List<string> list)
    {
        GameLvInfo temp = new GameLvInfo();
        int.TryParse(list[0], out temp.ID);
        int.TryParse(list[1], out temp.LvNum);
        int.TryParse(list[2], out temp.ShapeId);
        // List cells are split on ';': "3;4;5" gives [3, 4, 5], while an empty cell still yields
        // one element, [0].
        string[] floorCells = list[3].Split(';');
        for (int i = 0; i < floorCells.Length; i++)
        {
            int value = 0;
            int.TryParse(floorCells[i], out value);
            temp.LvFloor.Add(value);
        }
        int.TryParse(list[4], out temp.HeiSei);
        string[] enemyCells = list[5].Split(';');
        for (int i = 0; i < enemyCells.Length; i++)
        {
            int value = 0;
            int.TryParse(enemyCells[i], out value);
            temp.Enemys.Add(value);
        }
        string[] cdCells = list[6].Split(';');
        for (int i = 0; i < cdCells.Length; i++)
        {
            int value = 0;
            int.TryParse(cdCells[i], out value);
            temp.CDtime.Add(value);
        }
        return temp;
    }
}
