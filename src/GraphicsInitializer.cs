/*
 * Picks a graphics quality tier once per run from device memory on Android and exposes it to other
 * code as a prefix string.
 */
using UnityEngine;

public class GraphicsInitializer : MonoBehaviour
{
    #region public variables
    /// <summary>
    /// Static, so it survives scene loads and later instances skip the check.
    /// </summary>
    public static bool Initialized = false;
    public static Enums.GraphicsQuality GraphicsQuality;

    public static class GameGraphicsQuality
    {
        public const Enums.GraphicsQuality Minimal = Enums.GraphicsQuality.Minimal;
    }
    #endregion

    #region accessors

    /// <summary>
    /// Only HD maps to "HD"; SD and any other tier, such as Minimal, fall back to "SD".
    /// </summary>
    public static string GraphicsPrefix
    {
        get
        {
            if (GraphicsQuality == Enums.GraphicsQuality.HD)
            {
                return "HD";
            }
            else if (GraphicsQuality == Enums.GraphicsQuality.SD)
            {
                return "SD";
            }

            return "SD";
        }
    }
    #endregion

    #region custom modes
    void Awake()
    {
        // Memory is checked once, on the first wake, and only on Android; otherwise the quality
        // keeps its current value.
        if (Initialized == false &&  Application.platform == RuntimePlatform.Android)
        {
            Initialized = true;
            // systemMemorySize is in megabytes, so 512 or less gives SD, and 1024, for example,
            // gives HD.
            if (SystemInfo.systemMemorySize < 513)
            {
                Debug.Log("memory size: " + SystemInfo.systemMemorySize);
                GraphicsQuality = Enums.GraphicsQuality.SD;
            }
            else
            {
                Debug.Log("memory size: " + SystemInfo.systemMemorySize);
                GraphicsQuality = Enums.GraphicsQuality.HD;
            }
        }
    }
    #endregion
}
