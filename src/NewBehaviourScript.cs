/*
 * Test behaviour: X plays the move transition out, A plays it in, and Fn measures how often
 * prd.CalculateChance returns true over iterations trials.
 */
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.Components.GameObject;
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    public float chance;
    PRD prd;
    public int iterations;

    public TransitionFade fade;
    public TransitionScale scale;
    public TransitionRotate rotate;
    public TransitionMove move;

    void Start()
    {
        prd = new PRD(chance);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.X))
        {
            StartTransitionOut();
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            StartTransitionIn();
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
        }
    }

    void Fn()
    {
        int a = 0;
        for (int i = 0; i < iterations; i++)
        {
            if (prd.CalculateChance())
            {
                a++;
            }
        }
        // Logs the hit fraction to two decimals: 250 hits in 1000 iterations prints 0.25, and zero
        // iterations divides 0 by 0 and prints NaN.
        Debug.Log(( (float)a/(float)(iterations) ).ToString("0.00"));
    }

    void StartTransitionIn()
    {
        move.TransitionIn();
    }

    void StartTransitionOut()
    {
        move.TransitionOut();
    }
}
