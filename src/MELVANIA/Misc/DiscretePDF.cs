using System;
using System.Collections.Generic;

namespace MELVANIA.Misc
{
    /// <summary>
    /// Weighted choice between outcomes 0..n-1: outcome i comes up with weight i over the sum of
    /// all weights. Init must run after the weights are set.
    /// </summary>
    [Serializable]
    public class DiscretePDF
    {
        public List<float> weights = new List<float>();

        /// <summary>
        /// Running totals of the weights, filled by Init.
        /// </summary>
        private float[] cumulativeWeights;
        private float totalWeight;

        public void Init()
        {
            cumulativeWeights = new float[weights.Count];
            totalWeight = 0f;
            for (int i = 0; i < weights.Count; i++)
            {
                totalWeight += weights[i];
                cumulativeWeights[i] = totalWeight;
            }
        }

        /// <summary>
        /// Outcomes with weight zero never come up.
        /// </summary>
        public int Random()
        {
            // A roll in [0, total): outcome i owns the stretch from the previous running total up
            // to its own, so a zero weight owns nothing.
            float roll = UnityEngine.Random.value * totalWeight;
            int lastPositive = 0;
            for (int i = 0; i < cumulativeWeights.Length; i++)
            {
                if (roll < cumulativeWeights[i])
                {
                    return i;
                }
                if (i == 0 ? cumulativeWeights[i] > 0f : cumulativeWeights[i] > cumulativeWeights[i - 1])
                {
                    lastPositive = i;
                }
            }

            // Only float rounding of the roll up to the total lands here.
            return lastPositive;
        }
    }
}
