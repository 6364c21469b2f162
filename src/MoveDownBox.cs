/*
 * Records the object's starting world y in ds1 when Start runs; the per-frame Update has no body.
 */
using UnityEngine;

public class MoveDownBox : MonoBehaviour
{
    [Header("是否往下移动")]
    public bool move = true;

    public float ds1;
    public float ds2;
    public float ds3;

    public bool go = true;
    int time1 = 0;
    void Start()
    {

        ds1 = transform.position.y;
    }

    void Update()
    {

    }
}
