/*
 * Easing helpers that map a progress value onto a start to end range.
 */
using System;

public class Mathfx
{
	public static float Hermite(float start, float end, float value)
	{
		// Smoothstep: value 0.25 gives 0.0625 × 2.5 = 0.15625 of the way.
		return Lerp(start, end, value * value * (3.0f - 2.0f * value));
	}

	public static float Sinerp(float start, float end, float value)
	{
		return Lerp(start, end, (float)Math.Sin(value * Math.PI * 0.5f));
	}

	public static float Berp(float start, float end, float value)
	{
		value = Clamp01(value);
		// Springy ease that overshoots: value 0.5 gives about 1.05 of the way, and value 1 lands
		// exactly on end.
		value = ((float)Math.Sin(value * Math.PI * (0.2f + 2.5f * value * value * value)) * (float)Math.Pow(1f - value, 2.2f) + value) * (1f + (1.2f * (1f - value)));
		return start + (end - start) * value;
	}

	private static float Lerp(float start, float end, float value)
	{
		return start + (end - start) * Clamp01(value);
	}

	private static float Clamp01(float value)
	{
		if (value < 0f) return 0f;
		if (value > 1f) return 1f;
		return value;
	}
}
