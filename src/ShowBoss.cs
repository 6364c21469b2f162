/*
 * Starts the boss entrance once per run of the flag. Each frame it checks for every fifth level,
 * at most 30 children under colorWork and a zhuZhiIndex of 1. It then plays the warning, shake,
 * explosion and cube-release sequence through two chained coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowBoss : MonoSingleton<ShowBoss>
{
	[Header("是否生成boss")]
	public bool showBossBool;

	[Header("boss出场爆炸特效")]
	public GameObject bossShowBomb;

	public void Initialization()
	{

	}

    private void Update()
    {

       ShowBossYes();
    }

	private void ShowBossYes()
	{
		if (!showBossBool)
		{
			if (CubePool._instance.colorWork.childCount <= 30&& CubePool._instance.zhuZhiIndex == 1)
			{
				// Levels 4, 9, 14 and so on pass this test, since (lvId+1)%5 is 0 only for them.
				if ((AppData.Instance.lvId+1)%5==0)
				{
					// Hiding the effect now lets its later SetActive(true) in OutTime1 replay it
					// from the start.
					bossShowBomb.SetActive(false);
					StartCoroutine(OutTime1());
					// The flag is set in the same frame the coroutine starts, so later Update
					// calls do not start it again.
					showBossBool = true;
				}
			}


		}
	}
	private IEnumerator OutTime1()
    {
		SoundManager.Instance.Play(Enums.SoundId.Warning);
		RunIngLayer._instance.ShowTipsAnim(true, 0);

		CameraMove._instance.SetShake(90, 91);
		yield return new WaitForSeconds(2f);
		SoundManager.Instance.Play(Enums.SoundId.Bomb2);
		bossShowBomb.SetActive(true);
		
        // Every child of colorWork must carry CubeItem; each one is set moving once the explosion
        // shows.
        for (int i = 0; i < CubePool._instance.colorWork.childCount; i++)
        {
            CubePool._instance.colorWork.GetChild(i).GetComponent<CubeItem>().boolMove = true;
        }
        StartCoroutine(OutTime2());
    }
    private IEnumerator OutTime2()
    {
        yield return new WaitForSeconds(0f);

        CubePool._instance.moveEndSpeed = 0.4f;
        CubePool._instance.moveEndBool = true;

        yield return new WaitForSeconds(0.3f);
        RunIngLayer._instance.ShowTipsAnim(false, 0);
    }
}
