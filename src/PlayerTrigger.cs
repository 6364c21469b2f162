/*
 * Handles the player's death. A trigger contact with an AiPlayer-layer object that carries
 * EnemyType kills both that enemy and the player, unless this object is tagged Baohuzhao. Die
 * clears the player's run flags, plays the explosion, shake, sound and vibration, and hides obj.
 * It then either opens the result layer after two seconds or offers the retry button, depending on
 * the remaining reborn count and coins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerTrigger : MonoSingleton<PlayerTrigger>
{
    [Header("保护罩")]
    public GameObject zhaozi;
    [Header("爆炸特效")]
    public GameObject playerBomb;

    public GameObject obj;

    [Header("死亡")]
    public bool dieBool;

    /// <summary>
    /// Both effects start hidden each time the object is enabled, so no shield or explosion from an
    /// earlier run is still showing.
    /// </summary>
    private void OnEnable()
    {
        zhaozi.SetActive(false);
        playerBomb.SetActive(false);
    }

    public HitChangeColor hitChangeColor;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerId.AiPlayer)
        {
            // While this object is tagged Baohuzhao, enemy contacts are ignored entirely and
            // neither side dies.
            if (this.gameObject.tag != "Baohuzhao")
            {
                if (other.gameObject.GetComponent<EnemyType>() != null)
                {
                    other.gameObject.GetComponent<EnemyType>().Die();
                    Die();
                }
            }
        }
    }

    private IEnumerator ShowResult()
    {
        yield return new WaitForSeconds(2f);
        MonoSingleton<UIMgr>.Instance.ShowLayer(Enums.LayerId.ResultLayer);
    }

    public void ShowOrHide(bool show)
    {
        if (show)
        {
            obj.SetActive(true);
        }
        else
        {
            obj.SetActive(false);
        }
    }

    public void Die()
    {
        Player.Instance.isDeath = true;
        // Disabling the player object's BoxCollider stops it from taking part in further
        // collisions after death.
        Player.Instance.playerObj.GetComponent<BoxCollider>().enabled = false;
        CameraMove._instance.SetShake(5, 6);
        Player.Instance.playerEffects.bulletShells.SetActive(false);
        Player.Instance.playerEffects.weiQiList[0].SetActive(false);
        SoundManager.Instance.Play(Enums.SoundId.Bomb2);
        Player.Instance.countDownBool = false;
        Player.Instance.shooting = false;
        Player.Instance.gogo = false;
        Player.Instance.startGame = false;

        zhaozi.SetActive(false);

        // Turning the explosion off before turning it on restarts it even if it was still active.
        playerBomb.SetActive(false);

        playerBomb.SetActive(true);
        SDKTool._instan.Vibrations(100, true);
        dieBool = true;

        ShowOrHide(false);

        // With no rebirths left, or with fewer than 120 coins, the result layer opens after the
        // two-second wait. The retry button appears only when rebirths remain and at least 120
        // coins are held.
        if (MonoSingleton<UIMgr>.Instance.rebornNum <= 0)
        {
            StartCoroutine(ShowResult());

        }
        else
        {
            if (AppData.Instance.coinNum < 120)
            {
                Debug.Log("金币不足，直接结算...");
                StartCoroutine(ShowResult());

            }
            else
            {
                RunIngLayer._instance.ShowAgainBtn();
            }
        }

    }
}
