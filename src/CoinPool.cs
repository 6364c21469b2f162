/*
 * Spawns coins from a shared component pool and flies them to a coin counter on the UI. On enable
 * it returns any coins still in flight. It then takes 120 hidden coins and restores them straight
 * away. A visible coin is mapped from the main camera's view into the UI camera's space and flown
 * along a curved path while spinning. On arrival it pulses the counter, adds to UIMgr's total when
 * asked, and goes back to the pool.
 */
using JalveTia;
using JalveTia.Comp;
using JalveTia.Pool;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinPool : BaseBehavior
{
    public static CoinPool _instance;

    public Camera MainCamera;

    [Tooltip("组件对象池")]
    private Pool_Comp coinPool;
    [Header("预制")]
    public GameObject coinPrefab;
    [Header("生成的金币的列表")]
    public List<CoinItem> coinList;
    [Header("生成的金币的列表2,只用一次")]
    public List<CoinItem> coinList2;

    private Vector3 position = Vector3.zero;
    private Vector3 scale = new Vector3(1, 1, 1);
    private Vector3 scale2 = new Vector3(1, 1, 1);


    #region 继承

    protected override void OnInitFirst()
    {
        _instance = this;
    }
    protected override void OnInitSecond()
    {
    }
    protected override void OnUpdate()
    {
    }
    #endregion

    #region 生命週期

    private void OnEnable()
    {
        Initialize();//初始化 
        StartCreate();
    }

    /// <summary>
    /// Stops and returns every coin still listed as flying, then starts an empty list.
    /// </summary>
    public void Initialize()
    {
        //回收金币 
        if (coinList.Count != 0)
        {
            for (int i = 0; i < coinList.Count; i++)
            {
                // Its path and spin are killed first, so their callback cannot return it later.
                coinList[i].transform.DOKill();
                coinList[i].restore();
            }
        }
        coinList = new List<CoinItem>();
    }
    public void StartCreate()
    {
        // Hidden takes are only collected in coinList2, then all restored below before the list is
        // replaced.
        for (int i = 0; i < 120; i++)
        {
            Create(transform.localPosition, true);
        }

        for (int i = 0; i < coinList2.Count; i++)
        {
            coinList2[i].restore();
        }
        coinList2 = new List<CoinItem>();
    }

    #endregion
    #region 创建

    public void Create(Vector3 startPos, bool hide = false, bool isAdd = true)
    {
        coinPool = Singletons.Get<Pool_Comp>("pool_Coin");
        coinPool.getList<CoinItem>().setTemplate(coinPrefab);
        coinPool.transform.parent = transform;
        CoinItem coin = coinPool.takeUnit<CoinItem>();
        coinPool.transform.localPosition = position;
        coinPool.transform.localScale = scale;
        coin.transform.localScale = scale2;
        coin.transform.position =startPos;
        coin.transform.rotation = Quaternion.identity;
        // Hidden coins are neither activated nor animated; visible ones go into coinList so
        // Initialize can recall them if they are still flying.
        if (hide)
        {
            coinList2.Add(coin);
        }
        else
        {
            coin.gameObject.SetActive(true);
            coinList.Add(coin);
            StartCoroutine(createCoin(coin, isAdd));
        }
    }
    #endregion

    #region 移动生成的金币
    IEnumerator createCoin(CoinItem obj,bool isAdd)
    {

        yield return 0;
        bool isScaleCoin = false;

        Transform targetPos = this.transform;
        if (RunIngLayer._instance != null)
        {
            targetPos = RunIngLayer._instance.coinPos;
            obj.transform.parent = targetPos;
        }
        // The main camera's viewport spot is reused under the UI camera, so the coin appears over
        // the broken brick; local z is then set to 300 under its new parent.
        Vector3 viewportPos = MainCamera.WorldToViewportPoint(obj.transform.position);
        obj.transform.position = UICamera._instance._UIcamera.ViewportToWorldPoint(viewportPos);//NGUI

        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, 300);


        // vx and vy index the seven offsets below; vx 0 and vy 6 give (-2, 2, 0), which is
        // subtracted, so the middle point sits 2 right and 2 below the start.
        int vx = Random.Range(0, 7);
        int vy = Random.Range(0, 7);
        List<float> vxy = new List<float>();
        vxy.Add(-2f);
        vxy.Add(-1f);
        vxy.Add(-0.5f);
        vxy.Add(0f);
        vxy.Add(0.5f);
        vxy.Add(1f);
        vxy.Add(2f);
        Vector3[] path =
        {
          obj.transform.position,
          obj.transform.position - new Vector3(vxy[vx], vxy[vy], 0),
          targetPos.position
        };
        //金币旋转 
        Tween t = obj.transform.DORotate(new Vector3(0, 720f, 0), 1, RotateMode.FastBeyond360).SetLoops(-1);
        //金币移动路径 
        Tweener tweenPath = obj.transform.DOPath(path, 1, PathType.CatmullRom, PathMode.Full3D, 10);

        // The spin loops forever at two turns per second, so this callback must kill it along with
        // the one-second path.
        tweenPath.onComplete = () =>
        {
            if (!isScaleCoin)
            {
                isScaleCoin = true;
                Sequence cShakeS = DOTween.Sequence();
                // The target scales to 1.2 and back over 0.2 seconds, and the count and text
                // change only when that pulse ends.
                cShakeS.Append(targetPos.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.1f));
                cShakeS.Append(targetPos.transform.DOScale(new Vector3(1, 1, 1), 0.1f));
                cShakeS.AppendCallback(() =>
                {
                    isScaleCoin = false;
                    //增加金币            
                    if(isAdd)
                        UIMgr.Instance.getCoinNum += 1;
                    RunIngLayer._instance.getCoinNum.text = UIMgr.Instance.getCoinNum.ToString();
                });
            }
            // The coin is detached and reset before going back to the pool, so the next take
            // starts at default scale and rotation.
            obj.transform.parent = null;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localRotation = Quaternion.identity;
            obj.restore();
            coinList.Remove(obj);
            tweenPath.Kill();
            t.Kill();
        };
        //设置运动类型
        tweenPath.SetEase(Ease.InOutSine);

    }


    #endregion

}
