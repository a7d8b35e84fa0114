/*
 * Keeps the last 30 frame times in a ring buffer and averages them when asked.
 */
using UnityEngine;

public class PerformanceManager : MonoBehaviour
{
    public const int SampledFrames = 30;

    private static PerformanceManager singleton = null;
    public static PerformanceManager Singleton
    {
        get { return singleton; }
    }

    private float[] frameTimes = new float[SampledFrames];
    private int sampleCount = 0;
    private int nextSample = 0;

    void Awake()
    {
        singleton = this;
    }

    void Update()
    {
        frameTimes[nextSample] = Time.deltaTime;
        // The index wraps from 29 back to 0, overwriting the oldest time.
        nextSample = (nextSample + 1) % SampledFrames;
        if (sampleCount < SampledFrames)
        {
            sampleCount++;
        }
    }

    public float AverageFPS
    {
        get
        {
            float totalTime = 0f;
            for (int i = 0; i < sampleCount; i++)
            {
                totalTime += frameTimes[i];
            }
            // For example, 30 frames summing 0.5 s give 60; before any frame the sum is 0, and 0
            // is returned instead of dividing by zero.
            return totalTime > 0f ? sampleCount / totalTime : 0f;
        }
    }
}
