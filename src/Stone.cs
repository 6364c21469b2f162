/*
 * Shows one stone picked at random from stoneList and hides the rest. It tints the shared stone
 * material with the colorList entry that ChangeWaterColor's id1 selects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stone : MonoSingleton<Stone>
{
    [Header("石头列表")]
    public List<GameObject> stoneList;

    [Header("石头颜色")]
    public List<Color> colorList;

    [Header("石头材质球")]
    public Material materialStone;

    [Header("显示石头的ID")]
    public int id;

    void Start()
    {
    }

    void Update()
    {
    }

    
    public IEnumerator ChangeStone()
    {
        yield return new WaitForSeconds(0f);
        if (stoneList.Count>0)
        {
			// Integer Random.Range excludes its upper bound, so id is always a valid index of
			// stoneList.
			id = Random.Range(0, stoneList.Count);

			for (int i = 0; i < stoneList.Count; i++)
			{
				if (id==i)
				{
					// colorList must have an entry at ChangeWaterColor's id1. The material is
					// shared, so every object using it changes color.
					materialStone.color = colorList[ChangeWaterColor.Instance.id1];
					stoneList[i].SetActive(true);
				}
				else
				{
					stoneList[i].SetActive(false);
				}
			}
		}
    }
    
}
