/*
 * Caps the frame rate at 60 and writes the average frames per second into the FPS text. The
 * average is recomputed every UpdateInterval seconds of real time.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFPS : MonoBehaviour
{
    private float _lastInterval;
    private int _frames;
    private float _fps;
    public float UpdateInterval = 0.5f;
    public Text FPS;

    void Start()
    {
        Application.targetFrameRate = 60;
        _frames = 0;
    }

    void Update()
    {
        ++_frames;
        if (Time.realtimeSinceStartup > _lastInterval + UpdateInterval)
        {
            // For example, 31 frames over 0.52 seconds give 59.62. realtimeSinceStartup ignores
            // Time.timeScale, so the value stays right while the game is paused.
            _fps = _frames / (Time.realtimeSinceStartup - _lastInterval);
            _frames = 0;
            _lastInterval = Time.realtimeSinceStartup;
        }

        FPS.text = _fps.ToString("f2");
    }
}
