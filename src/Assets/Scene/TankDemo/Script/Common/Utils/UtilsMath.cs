/*
 * Helpers for deterministic integer-hash noise and cosine-eased interpolation.
 */
using System;
using UnityEngine;

namespace Assets.Scene.TankDemo.Script.Common.Utils {

    class UtilsMath {

        public static float rand(int seed, int x) {
            x = (x << 13) ^ x;
            // The masked hash divided by 2^30 falls in [0, 2), so the result lies in (-1, 1];
            // integer overflow wraps silently.
            return 1f - ((x * (x * x * seed + 3) + 1376312589) & 0x7fffffff) / 1073741824f;
        }

        public static float lerp(float a, float b, float x) {
            float f = x * Mathf.PI;
            // Cosine weighting: x=0 gives a, x=1 gives b, and x=0.5 gives their midpoint.
            float f2 = (1f - (float)Math.Cos(f)) * 0.5f;
            return a * (1f - f2) + b * f2;
        }
    }

}
