/*
 * Measures frames per second in an endless coroutine and draws the latest figure in the top-left
 * corner with the skin's label style.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
    float deltaTime = 0.0f;
    public float FramesPerSec;
    public GUISkin skin;
    public float frequency = 0.5F;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("FPS");
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator FPS()
    {
        for (; ; )
        {
            // Capture frame-per-second
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            // WaitForSeconds counts scaled time, but the span is measured in real time, so the
            // result stays real frames per second even when the time scale stretches the window;
            // 30 frames over 0.5 s gives 60.
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;

            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
        }
    }

    private void OnGUI()
    {
        GUI.Label(new Rect(0, 0, 200, 100), "FPS : " + FramesPerSec, skin.label);
    }
}
