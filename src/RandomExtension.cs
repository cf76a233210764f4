using UnityEngine;

/// <summary>
/// Random helpers built on UnityEngine.Random.
/// </summary>
public static class RandomExtension
{
    /// <summary>
    /// Roulette-wheel pick: returns an index with a chance proportional to its weight. Weights of
    /// zero or below are never picked; -1 is returned when no weight is positive.
    /// </summary>
    public static int FitnessProportionateSelection(float[] weights)
    {
        float total = 0f;
        for (int i = 0; i < weights.Length; i++)
        {
            if (weights[i] > 0f)
                total += weights[i];
        }

        float value = Random.value * total;
        int lastIndex = -1;

        for (int i = 0; i < weights.Length; i++)
        {
            if (weights[i] <= 0f)
                continue;

            lastIndex = i;
            value -= weights[i];

            if (value < 0f)
                return i;
        }

        // Random.value can be exactly 1, which lands on the end of the last positive weight.
        return lastIndex;
    }
}
