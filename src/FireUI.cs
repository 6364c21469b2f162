/*
 * Runs the panel where the player spends coins to upgrade fire power and fire rate. OnEnable loads
 * the upgrade-config row for each stat's current grade, shows the grade and the next price
 * (written with a K above 1000) and, for rate, an icon, then calls RefreshLv. UpPower and the
 * RateUpBtn branch of OnBtnListener charge the cached price, raise the grade in AppData, reload
 * the row and the price, and call RefreshLv again. RefreshLv compares the cached prices with
 * AppData coins to grey out, disable or enable each button and its hint animation, and to show the
 * max-level markers.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FireUI : MonoSingleton<FireUI>
{
    [Header("最高火力值")]
    public GameObject maxFireShow;
    [Header("最高射速值")]
    public GameObject maxRateShow;

    [Header("升级火力动画生成位置")]
    public Transform fireAnimaPos;

    [Header("玩家当前火力等级显示")]
    public Text _fireGradeT;

    /// <summary>
    /// Price of the next fire upgrade; OnEnable and UpPower overwrite it from the config, so a
    /// value set in the Inspector does not last, and RefreshLv compares it with the coins.
    /// </summary>
    [Header("玩家升级当前等级火力需要的金币")]
    public int _fireCoinNum;
    [Header("升级当前等级火力需要的金币显示")]
    public Text _fireNumT;

    [Header("玩家金币不足以升级火力时显示灰色按钮")]
    public GameObject NoUp;
    [Header("金币不足禁用升级火力按钮")]
    public Button powerUpBtn;

    [Header("升级射速动画生成位置")]
    public Transform rateAnimaPos;

    [Header("玩家当前射速等级显示")]
    public Text _rateGradeT;

    [Header("玩家升级当前等级射速需要的金币")]
    public int _rateCoinNum;
    [Header("升级当前等级射速需要的金币显示")]
    public Text _rateNumT;

    [Header("玩家金币不足以升级射速时显示灰色按钮")]
    public GameObject NoRate;
    [Header("金币不足禁用升级射速按钮")]
    public Button rateUpBtn;

    /// <summary>
    /// Needs five sprites once RateNum reaches 5, because RateNum 1 to 5 picks entries 0 to 4.
    /// </summary>
    [Header("射速等级图标显示")]
    public Image rateLVimage;
    [Header("射速等级图标数组")]
    public List<Sprite> rateSprites;

    [Header("可以升级火力动画")]
    public GameObject upPowerAnima;
    [Header("可以升级射速动画")]
    public GameObject upRateAnima;

    private void OnEnable()
    {
        // The max markers are hidden here and only RefreshLv turns them back on, so reopening the
        // panel resets them.
        maxFireShow.SetActive(false);
        maxRateShow.SetActive(false);
        
        // The row index is the grade minus one, so grade 1 reads row 0; the rows are cached on
        // UserData for the price, fire value and rate icon.
        MonoSingleton<UserData>.Instance._upLvInfo1 = MonoSingleton<ConfigManager>.Instance.upLVConfig.GetInfo(AppData.Instance.fireGrade -1);
        MonoSingleton<UserData>.Instance._upLvInfo2 = MonoSingleton<ConfigManager>.Instance.upLVConfig.GetInfo(AppData.Instance.rateGrade -1);
      
        upPowerAnima.gameObject.SetActive(false);
        upRateAnima.gameObject.SetActive(false);
        
        _fireGradeT.text = "LV " + AppData.Instance.fireGrade;
        _fireCoinNum = MonoSingleton<UserData>.Instance._upLvInfo1.FirePrice;
        // Prices over 1000 are truncated to hundredths of a thousand: 12345 gives 1234 tens, then
        // 12.34 and "12.34K"; 1500 shows "1.5K", while exactly 1000 stays "1000".
        if (_fireCoinNum > 1000)
        {
            int tens = _fireCoinNum / 10;
            float thousands = tens * 1f / 100f;
            _fireNumT.text = thousands + "K";
        }
        else 
        {
            _fireNumT.text = _fireCoinNum+"";
        }
        _rateGradeT.text = "LV " + AppData.Instance.rateGrade;
        
        _rateCoinNum = MonoSingleton<UserData>.Instance._upLvInfo2.RatePrice;
        if (_rateCoinNum > 1000)
        {
            int tens = _rateCoinNum / 10;
            float thousands = tens * 1f / 100f;
            _rateNumT.text = thousands + "K";
        }
        else
        {
            _rateNumT.text = _rateCoinNum+"";
        }

        // RateNum 1 to 5 maps to rateSprites 0 to 4; any other value keeps the sprite the image
        // already has.
        if (MonoSingleton<UserData>.Instance._upLvInfo2.RateNum == 1)
        {
            rateLVimage.sprite = rateSprites[0];
        }
        else if (MonoSingleton<UserData>.Instance._upLvInfo2.RateNum == 2)
        {
            rateLVimage.sprite = rateSprites[1];
        }
        else if (MonoSingleton<UserData>.Instance._upLvInfo2.RateNum == 3) 
        {
            rateLVimage.sprite = rateSprites[2];
        }
        else if (MonoSingleton<UserData>.Instance._upLvInfo2.RateNum == 4)
        {
            rateLVimage.sprite = rateSprites[3];
        }
        else if (MonoSingleton<UserData>.Instance._upLvInfo2.RateNum == 5)
        {
            rateLVimage.sprite = rateSprites[4];
        }
        // Runs last so the buttons are judged against the prices just loaded.
        RefreshLv();
    }
        
    void Start()
    {
       
    }

    void Update()
    {

    }

    //升级火力
    public void UpPower()
    {
        //加入音效
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Up);
        UIPool._instance.Create(0, fireAnimaPos);
        // The cached price of the current level is charged before the grade rises and _fireCoinNum
        // is reloaded, so the player pays the old level's price.
        MonoSingleton<UIMgr>.Instance.ChangeCoinNum(-_fireCoinNum);
        AppData.Instance.fireGrade += 1;
        MonoSingleton<UserData>.Instance._upLvInfo1 = MonoSingleton<ConfigManager>.Instance.upLVConfig.GetInfo(AppData.Instance.fireGrade -1);
        // fireValue is taken from the row just loaded for the new grade.
        AppData.Instance.fireValue = MonoSingleton<UserData>.Instance._upLvInfo1.FireValue;
        _fireGradeT.text = "LV " + AppData.Instance.fireGrade;
     
        _fireCoinNum = MonoSingleton<UserData>.Instance._upLvInfo1.FirePrice;
        if (_fireCoinNum > 1000)
        {
            int tens = _fireCoinNum / 10;
            float thousands = tens * 1f / 100f;
            _fireNumT.text = thousands + "K";
        }
        else
        {
            _fireNumT.text = _fireCoinNum + "";
        }
        RefreshLv();
        SDKTool._instan.FirebaseStatistics(5);
    }

    /// <summary>
    /// Recomputes both buttons from the cached prices and AppData coins; it keeps no state of its
    /// own, so it can run again whenever those change.
    /// </summary>
    public void RefreshLv()
    {
        // The coin check comes first, so a stat the player cannot afford shows the grey cover even
        // at max level, and the max marker appears only once the price is affordable.
        if (_fireCoinNum > AppData.Instance.coinNum)
        {
            NoUp.SetActive(true);
            upPowerAnima.gameObject.SetActive(false);
            // Disabling the Button component stops it reacting to clicks while it stays visible.
            powerUpBtn.enabled = false;
        }
        else
        {
            // Fire is maxed when the grade reaches the number of config rows; with 40 rows, grade
            // 40 reads the last row, index 39.
            if (AppData.Instance.fireGrade >=
            MonoSingleton<ConfigManager>.Instance.upLVConfig._upLvInfo.Count)
            {
                maxFireShow.SetActive(true);
                Debug.Log("已达最高等级..."); 
                NoUp.SetActive(true);
                upPowerAnima.gameObject.SetActive(false);
                powerUpBtn.enabled = false;
            }
            else
            {
                NoUp.SetActive(false);
                upPowerAnima.gameObject.SetActive(true);
                powerUpBtn.enabled = true;
            }
        }

        //射速
        if (_rateCoinNum > AppData.Instance.coinNum)
        {
            NoRate.SetActive(true);
            upRateAnima.gameObject.SetActive(false);
            rateUpBtn.enabled = false;
        }
        else
        {
            // Rate uses a fixed cap of 42 here, not the config row count.
            if (AppData.Instance.rateGrade >= 42)
            {
                maxRateShow.SetActive(true);
                Debug.Log("已达最高等级...");
                NoRate.SetActive(true);
                upRateAnima.gameObject.SetActive(false);
                rateUpBtn.enabled = false;
            }
            else
            {
                NoRate.SetActive(false);
                upRateAnima.gameObject.SetActive(true);
                rateUpBtn.enabled = true;
            }
        }
    }

    public void OnBtnListener(Button btn)
    {
        // Dispatches on the name of the clicked button's GameObject; other names do nothing.
        switch (btn.name)
        {
            case "PowerUpBtn": //升级火力
                UpPower(); 
                break;
            
            case "RateUpBtn": //升级射速
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Up);
                UIPool._instance.Create(0, rateAnimaPos);
                // As in UpPower, the cached price is charged before rateGrade rises and
                // _rateCoinNum is reloaded for the next level.
                MonoSingleton<UIMgr>.Instance.ChangeCoinNum(-_rateCoinNum);
                AppData.Instance.rateGrade += 1;
                MonoSingleton<UserData>.Instance._upLvInfo2 = MonoSingleton<ConfigManager>.Instance.upLVConfig.GetInfo(AppData.Instance.rateGrade -1 );
                _rateGradeT.text = "LV " + AppData.Instance.rateGrade;
                _rateCoinNum = MonoSingleton<UserData>.Instance._upLvInfo2.RatePrice;
                if (_rateCoinNum > 1000)
                {
                    int tens = _rateCoinNum / 10;
                    float thousands = tens * 1f / 100f;
                    _rateNumT.text = thousands + "K";
                }
                else
                {
                    _rateNumT.text = _rateCoinNum + "";
                }
                RefreshLv();

                if(MonoSingleton<UserData>.Instance._upLvInfo2.RateNum == 1)
                {
                    rateLVimage.sprite = rateSprites[0];
                }
                else if(MonoSingleton<UserData>.Instance._upLvInfo2.RateNum == 2)
                {
                    rateLVimage.sprite = rateSprites[1];
                }
                else if(MonoSingleton<UserData>.Instance._upLvInfo2.RateNum == 3)
                {
                    rateLVimage.sprite = rateSprites[2];
                }
                else if(MonoSingleton<UserData>.Instance._upLvInfo2.RateNum == 4)
                {
                    rateLVimage.sprite = rateSprites[3];
                }
                else if(MonoSingleton<UserData>.Instance._upLvInfo2.RateNum == 5)
                {
                    rateLVimage.sprite = rateSprites[4];
                }
                SDKTool._instan.FirebaseStatistics(6);
                break;
        }


    }
}
