/*
 * Serializable groups of inspector references for a boss progress bar, a level progress bar with
 * its current and next level labels and tick marks, and tip sprites with left and right
 * transforms; they hold references only, with no logic.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class BossSliderInfo
{
    [Header("父节点")] public GameObject obj; 
    [Header("bossSlider图片")] public Image bossSlider;
    [Header("进度条入场跟出场动画")] public Animation bossSliderAnim;
}

[System.Serializable]
public class GamgeSliderInfo
{
    [Header("整体信息")] public GameObject obj;
    [Header("进入跟出去动画")] public Animation infoAnim;
    [Header("进度条")] public Image imgSlider;
    [Header("横杠")] public List<Transform>hangGangList;
    [Header("当前关卡")] public Text nowLv;
    [Header("下一个关卡")] public Text nextLv;
    
}


[System.Serializable]
public class TipsInfo
{
    [Header("左右")]public List<Transform> leftRihtList; 
    [Header("图片")]public List<Sprite> spriteList;

}
