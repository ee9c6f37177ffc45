using System;
using System.Collections.Generic;

/// <summary>
/// One-dimensional layered gradient noise for the stock prices: signed around 0, the same for the
/// same seed and x.
/// </summary>
public class BerlinNoise
{
    private float m_Frequency;
    private float m_Amplitude;
    private float m_Weight;
    private int m_Seed;
    private List<BerlinNoise> m_Layers = new List<BerlinNoise>();

    public BerlinNoise(float frequency, float amplitude, float weight)
    {
        m_Frequency = frequency;
        m_Amplitude = amplitude;
        m_Weight = weight;
    }

    public void setFrequency(float frequency) { m_Frequency = frequency; }
    public void setAmplitude(float amplitude) { m_Amplitude = amplitude; }
    public void setWeight(float weight) { m_Weight = weight; }
    public void setSeed(int seed) { m_Seed = seed; }
    public void addBerlinNoiseLayer(BerlinNoise layer) { m_Layers.Add(layer); }

    // The weighted mean of this noise and its layers; layer k draws with seed + k + 1.
    public float berlinNoise(float x)
    {
        float sum = m_Weight * noise(m_Seed, x), weights = m_Weight;
        for (int k = 0; k < m_Layers.Count; k++)
        {
            sum += m_Layers[k].m_Weight * m_Layers[k].noise(m_Seed + k + 1, x);
            weights += m_Layers[k].m_Weight;
        }
        return sum / weights;
    }

    // Gradients rand(seed, i) at the lattice points, blended by lerp; the step 1/16.18 keeps whole
    // x off the lattice, where the noise is 0.
    private float noise(int seed, float x)
    {
        double p = x * (double)m_Frequency / 16.18034;
        int i = (int)Math.Floor(p);
        float f = (float)(p - i);
        return m_Amplitude * UtilsMath.lerp(UtilsMath.rand(seed, i) * f, UtilsMath.rand(seed, i + 1) * (f - 1f), f);
    }
}
