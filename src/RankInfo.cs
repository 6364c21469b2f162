/*
 * One leaderboard row as carried in RankResponse, with the score kept as text.
 */
using UnityEngine;

[System.Serializable]
public class RankInfo {
    public int rankIndex;//排名
    public string id;
    public string nickName;
    public string avatarUrl;
    public string score;//分数
}
