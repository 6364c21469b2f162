/*
 * Moves a pooled missile effect along its local x at 20 units per second while spinning the
 * missile model, and recycles it once it passes x 40.
 */
using UnityEngine;
using JalveTia.Pool;

public class ArtilleryEffectsItem : Pooled_BehaviorUnit
{
    public GameObject artilleryEffects;

    public bool move = false;
    private float speed = 20;
    int time;

    [Header("导弹模型")]
    public Transform daodan;


    protected override void OnInitFirst()
    {

    }

    protected override void OnInitSecond()
    {
       
    }

    protected override void OnUpdate()
    {
        // From the start offset 2.36 this takes about (40 - 2.36) / 20 ≈ 1.9 s. The reset puts the
        // effect back at the start offset for reuse.
        if (artilleryEffects.transform.localPosition.x >= 40)//超出距离，回收
        {
            artilleryEffects.SetActive(false);
            artilleryEffects.transform.localPosition = new Vector3(2.36f, 0, 0);
            move = false;
            restore();
        }
        if (move)
        {
            artilleryEffects.transform.localPosition = new Vector3(artilleryEffects.transform.localPosition.x + Time.deltaTime* speed, artilleryEffects.transform.localPosition.y, artilleryEffects.transform.localPosition.z);
            daodan.Rotate(Vector3.right * 20f);
        }
    }


    public void Initialize()
    {
        daodan.gameObject.SetActive(true);
        artilleryEffects.transform.localPosition = new Vector3(2.36f, 0, 0);
        artilleryEffects.SetActive(false);
        // Toggling off and then on forces a fresh activation even if the object was still active.
        artilleryEffects.SetActive(true);
        move = true;
    }
}
