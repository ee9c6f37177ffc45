/*
 * Deterministic noise helpers: a seeded hash to a float in [-1, 1), and cosine interpolation.
 */
using System;
using UnityEngine;
class UtilsMath
{
    public static float rand(int seed, int x)
    {
        x = (seed * 100000 + x) * 1103515245 + 12345;
        // Int overflow wraps; after the unsigned cast, the modulo keeps 0..32767, which is scaled
        // to [-1, 1).
        return (float)((UInt32)(x / 65536) % 32768) / 32768.0f * 2.0f - 1.0f;
    }

    public static float lerp(float a, float b, float x)
    {
        float f = x * Mathf.PI;
        float g = (1.0f - (float)Math.Cos(f)) * 0.5f;
        return a * (1.0f - g) + b * g;
    }
}
