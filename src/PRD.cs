using UnityEngine;

/// <summary>
/// Pseudo-random distribution: the chance to hit grows by C with every miss and resets on a hit,
/// so hits come more evenly spaced than with independent rolls. C is chosen so the long-run hit
/// rate equals the requested chance.
/// </summary>
public class PRD
{
    private float c;
    private int rollsSinceHit;

    public PRD(float chance)
    {
        c = FindC(chance);
        rollsSinceHit = 0;
    }

    /// <summary>
    /// The n-th roll since the last hit passes with probability C x n.
    /// </summary>
    public bool CalculateChance()
    {
        rollsSinceHit++;
        if (Random.value < c * rollsSinceHit)
        {
            rollsSinceHit = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Bisection on C: the average hit rate rises with C, from 0 at C = 0 to the chance itself
    /// at C = chance at most.
    /// </summary>
    private static float FindC(float chance)
    {
        if (chance <= 0f)
        {
            return 0f;
        }
        if (chance >= 1f)
        {
            return 1f;
        }

        double lower = 0.0;
        double upper = chance;
        for (int i = 0; i < 60; i++)
        {
            double mid = (lower + upper) / 2.0;
            if (AverageHitRate(mid) > chance)
            {
                upper = mid;
            }
            else
            {
                lower = mid;
            }
        }
        return (float)((lower + upper) / 2.0);
    }

    /// <summary>
    /// 1 / expected number of rolls per hit when the n-th roll hits with probability min(1, C x n).
    /// </summary>
    private static double AverageHitRate(double c)
    {
        double noHitYet = 1.0;
        double expectedRolls = 0.0;
        int maxRolls = (int)System.Math.Ceiling(1.0 / c);
        for (int n = 1; n <= maxRolls; n++)
        {
            double hitNow = noHitYet * System.Math.Min(1.0, c * n);
            expectedRolls += n * hitNow;
            noHitYet -= hitNow;
        }
        return 1.0 / expectedRolls;
    }
}
