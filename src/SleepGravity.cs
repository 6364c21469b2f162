using UnityEngine;

/// <summary>
/// Every message handler is empty, so this component does nothing at runtime.
/// </summary>
public class SleepGravity : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
    }
}
