/*
 * A pooled UI tip that hands itself back to its pool in a way chosen by _id. Id 0 returns after
 * two seconds active and id 1 after fading out. Ids 2 and 3 return when their slide animation,
 * watched through UIMgr.AnimBack, finishes. On each enable it resets its timer and alpha and, when
 * RunIngLayer exists, picks a random tip sprite.
 */
using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;
using UnityEngine.UI;

public class UIItem : Pooled_BehaviorUnit {
    public int _id;
    private float timer;

    public Image img;
    public Animation anim;
    private float alpha = 1;
    protected override void OnInitFirst()
    {
    }

    protected override void OnInitSecond()
    {
    }

    void OnEnable()
    {
        // A reused item starts its time and fade afresh, however it was handed back.
        timer = 0;
        alpha = 1;
        if (RunIngLayer._instance != null)
        {
            if (img != null)
            {
                // Integer Random.Range excludes the count, so any sprite in the list can be
                // picked.
                img.sprite = RunIngLayer._instance.tipsInfo.spriteList[Random.Range(0, RunIngLayer._instance.tipsInfo.spriteList.Count)];
            }

            if (_id == 2)
            {
                anim.Play("TipObjLeft");
                StartCoroutine(UIMgr.Instance.AnimBack(anim, "TipObjLeft", () =>
                {
                    this.restore();
                }));
            }

            if (_id == 3)
            {
                anim.Play("TipObjRigth");
                StartCoroutine(UIMgr.Instance.AnimBack(anim, "TipObjRigth", () =>
                {
                    this.restore();
                }));
            }
        }
    }

    void OnDisable()
    {
        // Disabling the item by any means also hands it back to its list.
        this.restore();
    }

    protected override void OnUpdate()
    {
        switch (_id)
        {
            case 0:
                // Time counts only while the item is active in the hierarchy.
                if (gameObject.activeInHierarchy)
                {
                    timer += Time.deltaTime;
                    if (timer >= 2)
                    {
                        timer = 0;
                        this.restore();
                    }
                }
                break;
            case 1:
                // The fade steps once per frame, not per second. It takes about 40 frames to go
                // from 1 to 0, roughly two-thirds of a second at 60 fps.
                alpha -= 0.025f;
                GetComponent<Image>().color = new Color(1, 1, 1, alpha);
                if (alpha <= 0)
                {
                    // Alpha is reset to fully opaque before the item is restored, so a reused item
                    // starts visible.
                    alpha = 1;
                    GetComponent<Image>().color = new Color(1, 1, 1, alpha);
                    this.restore();
                }
                break;
        }
    }
}
