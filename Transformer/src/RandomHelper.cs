/*
 * Random-number helpers sharing a single Random instance: ranged floats and ints, a coin flip, and
 * an in-place list shuffle.
 */
namespace Transformer
{
	using System;
	using System.Collections.Generic;

	internal static class RandomHelper
	{
		private static object locker = new Object();
		private static Random random = new Random();
	
		public static Random Random
		{
			get {return random;}
		}

		public static float Next(float min, float max)
		{
			return (min + (float)(Random.NextDouble() * (max - min)));
		}

		/// <summary>
		/// Returns a value from min up to, but excluding, max; Next(0, 5) gives 0 to 4.
		/// </summary>
		public static int Next(int min, int max)
		{
			return (min + (int)(Random.NextDouble() * (max - min)));
		}

		public static bool NextBool()
		{
			return (Random.Next(2) == 0);
		}

		// Knuth Algorithmus
		public static void Randomize<T>(IList<T> list)
		{
			lock (locker) 
			{
				for (int i = 0; i < list.Count - 1; i++)
				{
					int j = Random.Next(i, list.Count);
					T item = list[j];
					list[j] = list[i];
					list[i] = item;
				}
			}
		}
	}
}
