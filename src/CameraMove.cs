using UnityEngine;

/// <summary>
/// Shakes the object it sits on (the main camera) and puts it back where it was.
/// </summary>
public class CameraMove : MonoBehaviour
{
    public static CameraMove _instance;

    [Header("震动幅度")]
    public float shakeRange = 0.1f;

    private int time;
    private int shakeTime;
    private int backTime;
    private bool shakeBool;
    private Vector3 startV3;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Shakes for shakeTime frames and puts the object back on frame backTime, e.g. (5, 6) for a
    /// hit and (90, 91) for the boss warning. A new call restarts the count and keeps the position
    /// the running shake started from.
    /// </summary>
    public void SetShake(int _shakeTime, int _backTime)
    {
        if (!shakeBool)
        {
            startV3 = transform.localPosition;
            shakeBool = true;
        }
        time = 0;
        shakeTime = _shakeTime;
        backTime = _backTime;
    }

    void Update()
    {
        if (shakeBool)
        {
            time++;
            if (time >= backTime)
            {
                transform.localPosition = startV3;
                shakeBool = false;
            }
            else if (time <= shakeTime)
            {
                // The offset flips every frame, so the shake needs no random numbers.
                float d = time % 2 == 0 ? -shakeRange : shakeRange;
                transform.localPosition = startV3 + new Vector3(d, d, 0);
            }
        }
    }
}
