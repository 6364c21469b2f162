/*
 * Shows the splash screen with a simulated one-second load bar. It waits for ResourceManager to
 * report a full load, then loads the Game scene and switches UIMgr to the main layer with the
 * diamond display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashLayer : BaseLayer {
    [Header("进度条")]public Slider loadSlider;
    [Header("百分比")] public Text loadSliderText;
    public override void OnShow(object obj) {
        base.OnShow(obj);
        StartCoroutine(LoadGameScene());
    }

    IEnumerator LoadGameScene()
    {
        float timer = 0;
        int percent = 0;
        // The loop ends only when loadPercent reaches 1 and at least one second has passed. The
        // bar follows elapsed time, not real load progress.
        while (MonoSingleton<ResourceManager>.Instance.loadPercent < 1 || timer < 1)
        {
            timer += Time.deltaTime;
            loadSlider.value = timer;  // 模拟进度条更新
            // A timer of 0.456 rounds to 0.46 and shows 46%. The label is only written while the
            // timer is under 1, so it keeps its last value after that.
            percent= (int)(System.Math.Round(timer,2) * 100);
            if (timer < 1)
            {
                loadSliderText.text = percent.ToString() + "%";
            }
            yield return null;// 每帧更新一次进度条
        }

        yield return SceneManager.LoadSceneAsync("Game");
        MonoSingleton<UIMgr>.Instance.ShowLayer(Enums.LayerId.LayerMain);
        MonoSingleton<UIMgr>.Instance.ShowDiamondInfo(true);
    }
}
