/*
 * Publishes the most recently awoken instance through _instance and keeps its GameObject alive
 * across scene loads, giving other code access to _UIcamera.
 */
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static UICamera _instance;
    public Camera _UIcamera;

    private void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
