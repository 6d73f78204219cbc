/*
 * Binds a spline controller to a spline once the spline reports itself initialized.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.Curvy;

public class AttachCurvy : MonoBehaviour
{
    public SplineController controller;
    public CurvySpline mainSpline;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("TryAttachingToSpline");
    }

    IEnumerator TryAttachingToSpline()
    {
        // Polls once per frame, so the controller is positioned at 0, given the spline and
        // prepared only after IsInitialized turns true; if it never does, the coroutine keeps
        // waiting.
        while(!mainSpline.IsInitialized)
        {
            yield return null;
        }
        controller.InitialPosition = 0;
        controller.Speed *= 1f;
        controller.Spline = mainSpline;
        controller.Prepare();
    }
}
