/*
 * Holds inspector references to sighting and cube, a distance juli of 50 by default, a layer mask
 * and a forward unit vector; its Unity message methods have empty bodies.
 */
using UnityEngine;

public class SightingRay : MonoBehaviour
{
    public Transform sighting;
    public Transform cube;
    public int juli = 50;

    int layerMask;
    Vector3 vz = new Vector3(0, 0, 1);

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    void FixedUpdate()
    {
    }

    void OnTriggerStay(Collider Obj)
    {

        
    }

}
