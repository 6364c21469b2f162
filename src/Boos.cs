/*
 * Drives the boss health bar and the boss death sequence as a scene singleton. Each frame, Update
 * shrinks the red bar by the share of boss blood already lost. While the player is flying and
 * shooting at normal time scale, it also turns the bar around the player's cube. ShowBomb hides
 * the bar and model and replays the death effect, and Hide reverses that. ShowResult also blows up
 * every active colored cube at or above y = -1, with a hit effect for each.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Boos : MonoSingleton<Boos>
{
    public int num;
    public GameObject boosObj;
    [Header("死亡特效")]
    public GameObject dieBomb;
    [Header("血条")]
    public GameObject xuetiao;
    [Header("进度条")]
    public Transform hongse;
    float sliderValue;//进度条当前百分比

    /// <summary>
    /// Full scale that Initialization restores, so the red bar starts at full width.
    /// </summary>
    Vector3 v3S = new Vector3(1, 1, 1);
    public void Initialization()
    {
        xuetiao.SetActive(true);
        hongse.localScale = v3S;
    }
    private void Update()
    {
        sliderValue = UIMgr.Instance.boosHit / AppData.Instance.boosBlood;
        // Bar width is one minus the lost fraction. For example, 30 hit against 100 blood gives
        // sliderValue 0.3 and an x scale of 0.7.
        hongse.localScale = new Vector3(1 - sliderValue, 1, 1);

        if (Player.Instance != null&& Time.timeScale==1&& Player.Instance.shooting&& Player.Instance.gogo)//血条跟随飞机旋转
        {
            // Turns at 5 degrees per second about the player cube's up axis, so the bar keeps its
            // place around the turning player.
            xuetiao.transform.RotateAround(Player.Instance.cube.position, Player.Instance.cube.up, 5 * Time.deltaTime);
        }
    }

    public void ShowBomb()
    {
        xuetiao.SetActive(false);
        boosObj.SetActive(false);
        // Switching the effect off before switching it on restarts it, even if it was still active
        // from an earlier death.
        dieBomb.SetActive(false);
        dieBomb.SetActive(true);
        SoundManager.Instance.Play(Enums.SoundId.BoosDie);
    }

    public void Hide()
    {
        xuetiao.transform.localRotation = Quaternion.Euler(0, 0, 0); 
        xuetiao.SetActive(true);
        boosObj.SetActive(true);
        dieBomb.SetActive(false);
    }

    public void ShowResult()
    {
        ShowBomb();
        for (int i = 0; i < CubePool._instance.cubeItemList.Count; i++)
        {
            if (CubePool._instance.cubeItemList[i].gameObject.activeInHierarchy)
            {
                //删除 y>=-1 的色块
                if (CubePool._instance.cubeItemList[i].cubeObj0.transform.position.y >= -1f&& CubePool._instance.cubeItemList[i].colorId != 0)
                {
                    HitPool._instance.Create(Enums.EffectsId.Bomb, CubePool._instance.cubeItemList[i].cubeObj0.transform.position, CubePool._instance.cubeItemList[i].colorId);
                    CubePool._instance.cubeItemList[i].restore();
                }
            }
        }
        StartCoroutine(Result());
    }

    IEnumerator Result()
    {
        yield return new WaitForSeconds(1.5f);
    }
}
