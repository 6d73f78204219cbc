// Stand-in for the "Curvy" spline asset (FluffyUnderware): a smooth Catmull-Rom curve through
// control points the host sets, sampled into a length table, and a controller that moves its
// object along a spline at a speed in units per second and raises OnEndReached at the end.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// A curve through ControlPoints, given in WORLD space (the spline's own transform is ignored).
    /// IsInitialized becomes true once Start has run. Points may be changed later: the length
    /// table is rebuilt on the next query.
    /// </summary>
    public class CurvySpline : MonoBehaviour
    {
        const int SamplesPerSegment = 24;

        /// <summary>Control points in world space, in travel order.</summary>
        public List<Vector3> ControlPoints = new List<Vector3>();

        bool initialized;
        Vector3[] builtFrom = new Vector3[0];
        Vector3[] samples = new Vector3[0];
        float[] distances = new float[0];

        public bool IsInitialized
        {
            get { return initialized; }
        }

        /// <summary>Length of the curve in world units.</summary>
        public float Length
        {
            get
            {
                Build();
                return distances.Length == 0 ? 0f : distances[distances.Length - 1];
            }
        }

        protected virtual void Start()
        {
            Build();
            initialized = true;
        }

        /// <summary>World position at a distance from the start (clamped to 0..Length).</summary>
        public Vector3 InterpolateByDistance(float distance)
        {
            Build();
            if (samples.Length == 0)
            {
                return transform.position;
            }
            if (samples.Length == 1)
            {
                return samples[0];
            }
            int i;
            float f;
            Locate(distance, out i, out f);
            return Vector3.Lerp(samples[i], samples[i + 1], f);
        }

        /// <summary>Unit direction of travel at a distance from the start (forward when undefined).</summary>
        public Vector3 GetTangentByDistance(float distance)
        {
            Build();
            if (samples.Length < 2)
            {
                return Vector3.forward;
            }
            int i;
            float f;
            Locate(distance, out i, out f);
            Vector3 d = samples[i + 1] - samples[i];
            return d.sqrMagnitude > 0f ? d.normalized : Vector3.forward;
        }

        // Finds the sample segment i (i, i+1) holding the distance, and the fraction f within it.
        void Locate(float distance, out int i, out float f)
        {
            int last = distances.Length - 1;
            distance = Mathf.Clamp(distance, 0f, distances[last]);
            int lo = 0, hi = last;
            while (hi - lo > 1)
            {
                int mid = (lo + hi) / 2;
                if (distances[mid] <= distance) lo = mid; else hi = mid;
            }
            i = lo;
            float seg = distances[i + 1] - distances[i];
            f = seg > 0f ? (distance - distances[i]) / seg : 0f;
        }

        // Rebuilds the samples when the control points changed since the last build.
        void Build()
        {
            if (!Changed())
            {
                return;
            }
            builtFrom = ControlPoints.ToArray();
            List<Vector3> pts = new List<Vector3>();
            int n = builtFrom.Length;
            if (n == 1)
            {
                pts.Add(builtFrom[0]);
            }
            for (int s = 0; s + 1 < n; s++)
            {
                // Phantom end points mirror the neighbours so the curve starts and ends on the points.
                Vector3 p1 = builtFrom[s];
                Vector3 p2 = builtFrom[s + 1];
                Vector3 p0 = s > 0 ? builtFrom[s - 1] : p1 * 2f - p2;
                Vector3 p3 = s + 2 < n ? builtFrom[s + 2] : p2 * 2f - p1;
                for (int k = 0; k < SamplesPerSegment; k++)
                {
                    pts.Add(CatmullRom(p0, p1, p2, p3, k / (float)SamplesPerSegment));
                }
                if (s + 2 == n)
                {
                    pts.Add(p2);
                }
            }
            samples = pts.ToArray();
            distances = new float[samples.Length];
            for (int k = 1; k < samples.Length; k++)
            {
                distances[k] = distances[k - 1] + Vector3.Distance(samples[k - 1], samples[k]);
            }
        }

        bool Changed()
        {
            if (builtFrom.Length != ControlPoints.Count)
            {
                return true;
            }
            for (int k = 0; k < builtFrom.Length; k++)
            {
                if (builtFrom[k] != ControlPoints[k])
                {
                    return true;
                }
            }
            return false;
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t, t3 = t2 * t;
            return 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2
                + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }
    }
}

namespace FluffyUnderware.Curvy.Controllers
{
    /// <summary>
    /// Moves its object along Spline. Prepare() places it at InitialPosition (0..1 of the length)
    /// and starts it; each Update advances Speed * Time.deltaTime units, sets transform.position to
    /// the curve point and faces the direction of travel. At the end it stops and raises
    /// OnEndReached once.
    /// </summary>
    public class SplineController : MonoBehaviour
    {
        public CurvySpline Spline;
        /// <summary>Units per second along the spline.</summary>
        public float Speed;
        /// <summary>Start point as a fraction 0..1 of the spline length.</summary>
        public float InitialPosition;
        /// <summary>Kept for the scripts (up-vector damping in the asset); the stand-in does not bank.</summary>
        public float DampingUp;
        /// <summary>Raised once when the end of the spline is reached.</summary>
        public UnityEvent OnEndReached = new UnityEvent();

        float distance;
        bool playing;

        /// <summary>Put the object at InitialPosition on Spline and start moving.</summary>
        public void Prepare()
        {
            if (Spline == null)
            {
                playing = false;
                return;
            }
            distance = Mathf.Clamp01(InitialPosition) * Spline.Length;
            Place();
            playing = true;
        }

        protected virtual void Update()
        {
            if (!playing || Spline == null)
            {
                return;
            }
            float length = Spline.Length;
            distance = Mathf.Max(0f, distance + Speed * Time.deltaTime);
            bool end = distance >= length;
            if (end)
            {
                distance = length;
            }
            Place();
            if (end)
            {
                playing = false;
                if (OnEndReached != null)
                {
                    OnEndReached.Invoke();
                }
            }
        }

        void Place()
        {
            transform.position = Spline.InterpolateByDistance(distance);
            Vector3 tangent = Spline.GetTangentByDistance(distance);
            if (tangent.sqrMagnitude > 0f)
            {
                transform.rotation = Quaternion.LookRotation(tangent);
            }
        }
    }
}
