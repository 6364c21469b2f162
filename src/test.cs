using UnityEngine;

public class test : MonoBehaviour
{
    int oo;
    float tt = 0;
    float t1 = 0;
    float t2 = 0;
    int num;
    private float n = 6f;
    // Start is called before the first frame update
    void Start()
    {
        // 60 / 6 gives num = 10, so t2 = 1 / 10 = 0.1.
        num = (int)(60 / n);
        t2 = 1f / num;
    }

    // Update is called once per frame
    void Update()
    {
        // Both totals accumulate real elapsed seconds, so they depend on frame rate only through
        // how often they update.
        tt += Time.deltaTime;
        t1 += Time.deltaTime;
    }
    private void FixedUpdate()
    {
    }
}
