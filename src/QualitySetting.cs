/*
 * The device's effect quality level: effects and shakes that ask for a higher level are left out.
 */
using UnityEngine;

public static class QualitySetting
{
    public static int QualityLevel = 12;

    /// <summary>Sets the level from the device: its processor cores and its memory in GB.</summary>
    public static void Init()
    {
        QualityLevel = SystemInfo.processorCount * 2 + SystemInfo.systemMemorySize / 1024;
    }
}
