// Stand-in for the "Random From Distributions" Unity plugin: the two samplers Stone.cs calls, drawn with UnityEngine.Random.
using System;

public static class RandomFromDistribution
{
    public enum Direction_e { Right, Left }
    public enum ConfidenceLevel_e { _999 }

    // Linear density over [min, max], (skew + 1) times as likely at the side that direction names as at the other side.
    public static float RandomRangeSlope(float min, float max, float skew, Direction_e direction)
    {
        float u = UnityEngine.Random.Range(0f, 1f);
        float t = skew > 0f ? (float)((1 + skew - Math.Sqrt((1 + skew) * (1 + skew) - skew * (2 + skew) * u)) / skew) : u;
        return direction == Direction_e.Left ? min + (max - min) * t : max - (max - min) * t;
    }

    // Normal distribution whose 99.9% interval is [min, max]; draws outside it are drawn again.
    public static float RandomRangeNormalDistribution(float min, float max, ConfidenceLevel_e confidenceLevel)
    {
        double mean = (min + max) * 0.5, sigma = (max - min) * 0.5 / 3.2905;
        while (true)
        {
            double u = 1.0 - UnityEngine.Random.Range(0f, 1f), v = UnityEngine.Random.Range(0f, 1f);
            float x = (float)(mean + sigma * Math.Sqrt(-2.0 * Math.Log(u)) * Math.Cos(2.0 * Math.PI * v));
            if (x >= min && x <= max)
            {
                return x;
            }
        }
    }
}
