// Stand-in for the in-house framework's easing (kairo.unity.graph.Graph): a working replacement.
using System;

namespace kairo.unity.graph
{
	public static class Graph
	{
		/// <summary>The value at frame t of a change from `from` to `to` over `frames` frames (the end values outside).</summary>
		public static int Easing(int from, int to, int frames, int t)
		{
			return Easing(from, to, frames, t, 0);
		}

		/// <summary>As above; p is the share in percent of quadratic ease-out mixed into the linear change.</summary>
		public static int Easing(int from, int to, int frames, int t, int p)
		{
			if (t <= 0) return from;
			if (t >= frames) return to;
			double r = (double)t / frames;
			double e = r * (100 - p) / 100.0 + (1 - (1 - r) * (1 - r)) * p / 100.0;
			return from + (int)Math.Round((to - from) * e);
		}
	}
}
