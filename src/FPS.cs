/*
 * Measures frame rate and lowers the screen resolution once on slow devices. Every frame counts
 * toward a sample taken each half second, and each sample goes into an 8-slot ring buffer. The
 * callback passed to Talbevel.DelayToDo in Start averages that buffer: below 15 fps the resolution
 * becomes 50% of the current one, from 15 up to 25 it becomes 70%, and otherwise it is left alone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class FPS : MonoBehaviour
{
    Queue<float> updatePoints = new Queue<float>();
    private Text fpsShow;
    float f_UpdateInterval = 0.5f;
    bool FpsHasChange;
    float f_LastInterval;
    int i_Frames = 0;
    float f_Fps;
    const int fpsArrayLen = 8;
    /// <summary>
    /// Slots not yet written stay 0 and still count toward the average, pulling it down.
    /// </summary>
    float[] fpsArray = new float[fpsArrayLen];
    int fpsIndex;
    const int standardFPS = 26;

    private void Awake()
    {
    }

    private void Start()
    {
        Talbevel.DelayToDo(this, 5, () =>
        {
           
           
            // Both calls average the same buffer within one callback, so they agree. A 1920x1080
            // display at 70% becomes 1344x756, and at 50% it becomes 960x540. The final true
            // requests fullscreen.
            if (IsStandFPS() == 2)
            {
                Debug.Log("当前需要更改0.7");
                int width = (int)(Screen.currentResolution.width * 0.7f);
                int height = (int)(Screen.currentResolution.height * 0.7f);
                Screen.SetResolution(width, height, true);
            }
            else if(IsStandFPS() == 1)
            {
                Debug.Log("当前需要更改0.5");
                int width = (int)(Screen.currentResolution.width * 0.5f);
                int height = (int)(Screen.currentResolution.height * 0.5f);
                Screen.SetResolution(width, height, true);
            }

        });
        
    }

    private void Update()
    {
        FPSUpdate();
    }

    void FpsUpdate()
    {
        this.transform.SetAsLastSibling();

        while (updatePoints.Count > 0)
        {
            if (Time.unscaledTime - updatePoints.Peek() > 1)
            {
                updatePoints.Dequeue();
            }
            else
            {
                break;
            }
        }
        updatePoints.Enqueue(Time.unscaledTime);
    }

    private void FPSUpdate()
    {
        ++i_Frames;
        if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
        {
            // Frames divided by real elapsed time, e.g. 15 frames over 0.6 s gives 25 fps.
            f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
            i_Frames = 0;
            f_LastInterval = Time.realtimeSinceStartup;
            fpsArray[fpsIndex] = f_Fps;
            // The index wraps from 7 back to 0, overwriting the oldest sample.
            fpsIndex = (++fpsIndex) % fpsArrayLen;
        }
    }

    /// <summary>
    /// 是否是标准的fps
    /// </summary>
    /// <returns></returns>
    int IsStandFPS()
    {
        float total = 0; int result;
        for (int i = 0; i < fpsArray.Length; i++)
        {
            total += fpsArray[i];
        }
        float aver = total / fpsArray.Length;

        // An average of 10 returns 1 (50%), 20 returns 2 (70%), and 25 or more returns 0 (no
        // change).
        if (aver < 15)
        {
            result = 1;

        }
        else if (aver < 25)
        {
            result = 2;
        }
        else
        {
            result = 0;
        }
        return result;
    }
}
