/*
 * Breaks touching bricks of the same color and marks a brick grounded when it lands. It reads a
 * Rigidbody on its parent and a CubeItem two levels up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CubeObj : MonoBehaviour
{
    public bool testing = false;
    public GameObject cuneItem;
    public bool go = true;
    private void OnEnable()
    {
        Initialize();
    }
    public void Initialize()
    {
        go = true;
        testing = false;
        gameObject.SetActive(true);

    }
    private void Update()
    {
    }
    private void OnTriggerStay(Collider Obj)
    {//和玻璃材料爆炸
        // Only a testing, unbroken block breaks another CubeObj whose parent shares its parent's
        // layer, and black layers never chain.
        if (testing && go && Obj.GetComponent<CubeObj>() != null && Obj.transform.parent.gameObject.layer == transform.parent.gameObject.layer && Obj.transform.parent.gameObject.layer != LayerId.Hie)
        {
            Obj.GetComponent<CubeObj>().Change();
            Debug.LogError("创建金币...");

        }
    }
    public void Change()
    {
        // A brick whose restore is already pending is counted and restored only once.
        if (!go)
            return;
        go = false;
        CubePool._instance.AddCount();
        StartCoroutine(mRestore());
    }
    private IEnumerator mRestore()
    {
        // After 0.02 seconds the block plays a bomb in its brick's color, hides, and its CubeItem
        // is restored, which can pay coins.
        yield return new WaitForSeconds(0.02f);
        HitPool._instance.Create(Enums.EffectsId.Bomb, transform.position, transform.parent.parent.GetComponent<CubeItem>().colorId, false);
        gameObject.SetActive(false);
        transform.parent.parent.GetComponent<CubeItem>().restore();
    }
    private void OnTriggerEnter(Collider other)
    {
        // Touching the NoShow layer while the parent has gravity marks the brick grounded, which
        // stops the blast motion in CubeItem.OnUpdate.
        if (other.gameObject.layer==LayerId.NoShow && transform.parent.GetComponent<Rigidbody>().useGravity)
        {
            transform.parent.parent.GetComponent<CubeItem>().ground = true;
            transform.parent.parent.parent = CubePool._instance.noMoveCubeParent;
        }
    }
}
