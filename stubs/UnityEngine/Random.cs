// Stand-in for UnityEngine.Random (Unity 4.6): one seeded generator; Range is max-exclusive for ints, inclusive for floats.
namespace UnityEngine
{
	public static class Random
	{
		static int s = System.Environment.TickCount;
		static System.Random rnd = new System.Random(s);

		public static int seed { get => s; set { s = value; rnd = new System.Random(value); } }

		public static float value => rnd.Next(0x1000001) / (float)0x1000000;
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => min < max ? rnd.Next(min, max) : min > max ? min - rnd.Next(min - max) : min;
	}
}
