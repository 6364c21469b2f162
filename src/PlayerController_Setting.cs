/*
 * Declares serializable groups of scene references, shown in the Inspector as nested foldouts:
 * player exhaust and shell effects, and carrier platforms with their docking points.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerEffects
{
    [Header("尾气")]
    public List<GameObject> weiQiList;
    [Header("尾气特效")]
    public List<ParticleSystem> weiQiList2;
    [Header("子弹弹壳特效")]
    public GameObject bulletShells;
}

[System.Serializable]
public class HangMu
{
    [Header("过关时候航母停靠的点")]
    public Transform endHuangMuPoint;
    [Header("起始航母平台")]
    public Transform startHuangMu;
    [Header("过关后航母平台")]
    public Transform endHuangMu;
    [Header("过关后停靠的点")]
    public Transform endPoint;

    [Header("砖块的点")]
    public Transform cubePoolPoint;

}
