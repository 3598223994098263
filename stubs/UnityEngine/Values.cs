// Stand-in for UnityEngine's Color, Color32, Random, AnimationCurve/Keyframe and KeyCode: a tiny own replacement; no Unity here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color clear => new Color(0f, 0f, 0f, 0f);
		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color black => new Color(0f, 0f, 0f, 1f);
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		public static implicit operator Color32(Color c) => new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));

		private static byte ToByte(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255f);
	}

	public static class Random
	{
		private static System.Random rng = new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }

		// 0..1, both ends included.
		public static float value => rng.Next(0, 16777217) / 16777216f;

		public static int Range(int minInclusive, int maxExclusive) =>
			maxExclusive > minInclusive ? rng.Next(minInclusive, maxExclusive) : minInclusive;

		public static float Range(float minInclusive, float maxInclusive) =>
			minInclusive + (maxInclusive - minInclusive) * value;

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					var p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (p.x * p.x + p.y * p.y + p.z * p.z <= 1f) return p;
				}
			}
		}
	}

	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }

		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	// Piecewise-linear between keys, clamped at the ends.
	public class AnimationCurve
	{
		private readonly List<Keyframe> keys = new List<Keyframe>();

		public AnimationCurve(params Keyframe[] keys)
		{
			foreach (var k in keys) AddKey(k.time, k.value);
		}

		/// <summary>
		/// A key at a time already present is inserted after it and its index returned, unlike
		/// Unity, which adds nothing and returns -1.
		/// </summary>
		public int AddKey(float time, float value)
		{
			int i = 0;
			while (i < keys.Count && keys[i].time <= time) i++;
			keys.Insert(i, new Keyframe(time, value));
			return i;
		}

		/// <summary>
		/// Unlike Unity, which interpolates with the keys' tangents, values between keys here lie
		/// on straight lines, so they can differ from Unity's.
		/// </summary>
		public float Evaluate(float time)
		{
			if (keys.Count == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Count; i++)
			{
				if (time <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					float span = b.time - a.time;
					return span <= 0f ? b.value : a.value + (b.value - a.value) * (time - a.time) / span;
				}
			}
			return keys[keys.Count - 1].value;
		}
	}

	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27,
		Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}
}
