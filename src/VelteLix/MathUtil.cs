/*
 * Shared random floats in [min, max) and flat distance on the x/z plane, where height y is
 * ignored.
 */
using System;
using UnityEngine;

namespace VelteLix
{
	public static class MathUtil
	{
		private static System.Random _random = new System.Random();

		/// <summary>
		/// [min, max) 之间的随机数。
		/// </summary>
		public static float random(float min, float max)
		{
			return min + (float)_random.NextDouble() * (max - min);
		}

		/// <summary>
		/// 两点在水平面（x、z）上的距离。
		/// </summary>
		public static float distanceXZ(Vector3 a, Vector3 b)
		{
			float dx = a.x - b.x;
			float dz = a.z - b.z;
			// Example: dx 3 and dz 4 give sqrt(25) = 5.
			return (float)Math.Sqrt(dx * dx + dz * dz);
		}
	}
}
