// Stand-in for Unity 4.6's Debug: messages go to stderr only when UNITY_STUB_LOG is set; rays are not drawn.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static readonly bool logging = Environment.GetEnvironmentVariable("UNITY_STUB_LOG") != null;

		static void Write(string kind, object message) { if (logging) Console.Error.WriteLine(kind + message); }

		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		// The host plays a release build.
		public static bool isDebugBuild { get { return false; } }
		// Pauses the editor; a player runs on.
		public static void Break() { }
	}
}
