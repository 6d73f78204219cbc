/*
 * Serializable pair of animation curves sampled at a relative time to give x and y speeds. The
 * second overload multiplies each sample by its own factor, so a curve value of 0.5 with factor 4
 * gives 2.
 */
using UnityEngine;

[System.Serializable]
public class MovementPattern
{
    public AnimationCurve speedX;
    public AnimationCurve speedY;

    public void GetMovement(float relativeTime, out float x, out float y)
    {
        x = speedX.Evaluate(relativeTime);
        y = speedY.Evaluate(relativeTime);
    }

    public void GetMovement(float relativeTime, float speedFactorX, float speedFactorY, out float x, out float y)
    {
        x = speedX.Evaluate(relativeTime) * speedFactorX;
        y = speedY.Evaluate(relativeTime) * speedFactorY;
    }
}
