/*
 * Moves headPoint along x to show the boss-hit fraction: a value of 0 places it at 254, 0.5 at 0,
 * and 1 at -254.
 */
using UnityEngine;

public class SliderValue : MonoBehaviour
{
    [Header("Value值")]
    [Range(0f, 1f)]
    public float sliderValue;

    [Header("sliderValue的位置点")]
    public Transform headPoint;

    float headX;

    private Vector3 v3Start = new Vector3(254, 0, 0);



    private void OnEnable()
    {
        headPoint.localPosition = v3Start;
    }

    void Update()
    {
        headX = 254 - sliderValue * 508;
        headPoint.localPosition = new Vector3(headX, 0, 0);
        // The ratio is read after the head is placed, so the position drawn each frame uses the
        // previous frame's value.
        sliderValue = UIMgr.Instance.boosHit / AppData.Instance.boosBlood;
    }
}
