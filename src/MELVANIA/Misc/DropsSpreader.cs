using UnityEngine;

namespace MELVANIA.Misc
{
    /// <summary>
    /// Spreads drops evenly round a circle so coins fly apart.
    /// </summary>
    public static class DropsSpreader
    {
        /// <summary>
        /// count angles in degrees (0 to 359), 360 / count apart, starting from a random angle.
        /// For example count 4 starting at 30 gives 30, 120, 210, 300.
        /// </summary>
        public static int[] GetAngles(int count)
        {
            if (count <= 0)
            {
                return new int[0];
            }

            int[] angles = new int[count];
            float startAngle = Random.Range(0, 360);
            float step = 360f / count;

            for (int i = 0; i < count; i++)
            {
                angles[i] = Mathf.RoundToInt(startAngle + i * step) % 360;
            }

            return angles;
        }
    }
}
