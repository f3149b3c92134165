// Stand-in for Unity 4.6's Screen, ScreenOrientation and SystemInfo: a screen whose size the host sets, and the machine the stand-in runs on.
using System;

namespace UnityEngine
{
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		// Set by the host (Unity's are read-only): the pixel size cameras map onto.
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
		public static ScreenOrientation orientation;
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.VersionString; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
	}
}
