/*
 * Switches the scene's water look. A coroutine picks a new index from 0 to 4 and shows only the
 * water object at that index. It gives that index's water color to two CubePool texts, and its fog
 * color to the scene fog and the Player water camera background. ChangeColor starts this only
 * while changeColor is set, and the coroutine clears the flag, so each request makes one switch
 * before the stone change starts. ChangePoint places this object either at its local origin or at
 * the player's end point.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeWaterColor : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null for any caller that runs before this object awakes.
    /// </summary>
    public static ChangeWaterColor Instance;

    #region 颜色
    [Header("水的颜色")]
    public List<Color> waterColorList;
    [Header("雾效的颜色")]
    public List<Color> fogColorList;
    private int time2;
    private int time3;
    private Color waterColor1;
    private Color waterColor2;
    #endregion
    #region 变化
    [Header("变化")]
    public bool changeBool = false;
    public int id1=0;
    private int id2=0;
    [Header("是否要改变颜色")]
    public bool changeColor = false;
    private float changeValue = 0.01f;
    [Header("雾效")]
    public Color mFogColor;
    #endregion

    [Header("水的材质球")]
    public List<GameObject> materialList;
    [Header("多长时间改变一下水的颜色")]
    public int time1 = 5;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
    }

    private void Update()
    {

    }

    public void ChangeIng()
    {
    
    }

    public void ChangeColor()
    {
        if (changeColor)
            StartCoroutine(RandomId());
    }

    IEnumerator RandomId()
    {

        yield return new WaitForSeconds(0);
        // Each pass leaves id2 equal to id1, so later calls keep drawing from 0 to 4 until the
        // index differs; with id1 at 2, a draw of 2 repeats and a draw of 4 stops.
        while (id2 == id1)
        {
            id2 = Random.Range(0, 5);
        }
        id1 = id2;

        for (int i = 0; i < materialList.Count; i++)
        {
            if (i == id1)
            {
                materialList[i].SetActive(true);
            }
            else
            {
                materialList[i].SetActive(false);
            }
        }
        CubePool._instance.floorText.color = waterColorList[id1];
        CubePool._instance.fText.color = waterColorList[id1];
        RenderSettings.fogColor = fogColorList[id1];
        Player.Instance.cubeWaterCamera.backgroundColor = fogColorList[id1];
        changeColor = false;
        StartCoroutine(Stone.Instance.ChangeStone());
    }

    public void ChangePoint(bool startBool)
    {
        if (startBool)
        {
            transform.localPosition = new Vector3(0f, 0f, 0f);
            transform.rotation = Quaternion.Euler(0f, 0f, 0);
        }
        else
        {
            // Y is forced to 0, so only the end point's horizontal position is copied, while its
            // rotation is taken whole.
            transform.position = new Vector3(Player.Instance.hangMu.endPoint.position.x, 0, Player.Instance.hangMu.endPoint.position.z);
            transform.rotation = Player.Instance.hangMu.endPoint.rotation;
        }
    }
}
