/*
 * For the first 60 frames after being enabled, adds b, a ninth of a, to time2 each frame, and logs
 * and resets time2 whenever it passes a.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    float time1 = 0;
    float time2 = 0;
    float a;
    float b;
    float num = 9;
    public bool go = true;
    private void OnEnable()
    {
        a = 60 / num;
        Debug.Log(a);
        b = a / num;
        Debug.Log(b);
    }
    void Update()
    {
        if (go)
        {

            time1++;
            time2 += b;
            if (time1 == 60)
            {
                go = false;
            }
            // With num at 9, a is about 6.67 and b about 0.74, so this fires roughly every tenth
            // frame.
            if (time2 > a)
            {
                time2 = 0;
                Debug.Log("次数..");
            }
        }
    }
}
