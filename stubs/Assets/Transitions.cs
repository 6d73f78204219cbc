// Stand-in for the "Beautiful Transitions" asset (FlipWebApps): components that move, scale, rotate
// or fade their object over a duration (scaled time, run in Update) and raise OnTransitionComplete.
// TransitionIn goes from the In config's start value to the object's normal value (read in Awake);
// TransitionOut goes from the normal value to the Out config's end value. Move works on
// localPosition, Scale on localScale, Rotate on localRotation (Euler angles), Fade on the alpha of
// an Image or Text on the object (Transparency 0 = opaque, 1 = invisible; also kept in Alpha).
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions.Components
{
    [Serializable]
    public class TransitionSettings
    {
        /// <summary>Seconds to wait before the transition starts moving.</summary>
        public float Delay;
        /// <summary>Seconds the transition takes.</summary>
        public float Duration = 0.3f;
        /// <summary>Raised once when the transition ends (not when another transition replaces it).</summary>
        public UnityEvent OnTransitionComplete = new UnityEvent();
    }

    [Serializable]
    public class TransitionInSettings : TransitionSettings
    {
        /// <summary>Run TransitionIn every time the object or component is enabled.</summary>
        public bool AutoRun;
    }

    /// <summary>One transition at a time; starting another replaces the running one.</summary>
    public abstract class TransitionBase : MonoBehaviour
    {
        bool captured;
        bool running;
        bool runningIn;
        float elapsed;

        public bool IsTransitioning
        {
            get { return running; }
        }

        protected abstract TransitionInSettings InConfig { get; }
        protected abstract TransitionSettings OutConfig { get; }
        /// <summary>Read the object's normal value.</summary>
        protected abstract void Capture();
        /// <summary>Set the value at progress t (0..1) of the in (inward) or out transition.</summary>
        protected abstract void Apply(bool inward, float t);

        protected virtual void Awake()
        {
            EnsureCaptured();
        }

        protected virtual void OnEnable()
        {
            if (InConfig != null && InConfig.AutoRun)
            {
                TransitionIn();
            }
        }

        public void TransitionIn()
        {
            Begin(true);
        }

        public void TransitionOut()
        {
            Begin(false);
        }

        void Begin(bool inward)
        {
            EnsureCaptured();
            running = true;
            runningIn = inward;
            elapsed = 0f;
            Apply(inward, 0f);
        }

        void EnsureCaptured()
        {
            if (!captured)
            {
                captured = true;
                Capture();
            }
        }

        protected virtual void Update()
        {
            if (!running)
            {
                return;
            }
            TransitionSettings s = runningIn ? InConfig : OutConfig;
            elapsed += Time.deltaTime;
            float t = s.Duration > 0f ? Mathf.Clamp01((elapsed - s.Delay) / s.Duration) : (elapsed >= s.Delay ? 1f : 0f);
            Apply(runningIn, t);
            if (t >= 1f)
            {
                running = false;
                if (s.OnTransitionComplete != null)
                {
                    s.OnTransitionComplete.Invoke();
                }
            }
        }
    }
}

namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions.Components.GameObject
{
    public class TransitionMove : TransitionBase
    {
        [Serializable]
        public class InSettings : TransitionInSettings { public Vector3 StartPosition; }
        [Serializable]
        public class OutSettings : TransitionSettings { public Vector3 EndPosition; }

        public InSettings TransitionInConfig = new InSettings();
        public OutSettings TransitionOutConfig = new OutSettings();
        Vector3 normal;

        protected override TransitionInSettings InConfig { get { return TransitionInConfig; } }
        protected override TransitionSettings OutConfig { get { return TransitionOutConfig; } }
        protected override void Capture() { normal = transform.localPosition; }

        protected override void Apply(bool inward, float t)
        {
            transform.localPosition = inward ? Vector3.Lerp(TransitionInConfig.StartPosition, normal, t)
                : Vector3.Lerp(normal, TransitionOutConfig.EndPosition, t);
        }
    }

    public class TransitionScale : TransitionBase
    {
        [Serializable]
        public class InSettings : TransitionInSettings { public Vector3 StartScale = Vector3.zero; }
        [Serializable]
        public class OutSettings : TransitionSettings { public Vector3 EndScale = Vector3.zero; }

        public InSettings TransitionInConfig = new InSettings();
        public OutSettings TransitionOutConfig = new OutSettings();
        Vector3 normal;

        protected override TransitionInSettings InConfig { get { return TransitionInConfig; } }
        protected override TransitionSettings OutConfig { get { return TransitionOutConfig; } }
        protected override void Capture() { normal = transform.localScale; }

        protected override void Apply(bool inward, float t)
        {
            transform.localScale = inward ? Vector3.Lerp(TransitionInConfig.StartScale, normal, t)
                : Vector3.Lerp(normal, TransitionOutConfig.EndScale, t);
        }
    }

    public class TransitionRotate : TransitionBase
    {
        [Serializable]
        public class InSettings : TransitionInSettings { public Vector3 StartRotation; }
        [Serializable]
        public class OutSettings : TransitionSettings { public Vector3 EndRotation; }

        public InSettings TransitionInConfig = new InSettings();
        public OutSettings TransitionOutConfig = new OutSettings();
        Quaternion normal;

        protected override TransitionInSettings InConfig { get { return TransitionInConfig; } }
        protected override TransitionSettings OutConfig { get { return TransitionOutConfig; } }
        protected override void Capture() { normal = transform.localRotation; }

        protected override void Apply(bool inward, float t)
        {
            transform.localRotation = inward
                ? Quaternion.Slerp(Quaternion.Euler(TransitionInConfig.StartRotation), normal, t)
                : Quaternion.Slerp(normal, Quaternion.Euler(TransitionOutConfig.EndRotation), t);
        }
    }

    public class TransitionFade : TransitionBase
    {
        [Serializable]
        public class InSettings : TransitionInSettings { public float StartTransparency = 1f; }
        [Serializable]
        public class OutSettings : TransitionSettings { public float EndTransparency = 1f; }

        public InSettings TransitionInConfig = new InSettings();
        public OutSettings TransitionOutConfig = new OutSettings();
        float normal;

        /// <summary>Current opacity (1 - transparency) set by the fade.</summary>
        public float Alpha { get; private set; }

        protected override TransitionInSettings InConfig { get { return TransitionInConfig; } }
        protected override TransitionSettings OutConfig { get { return TransitionOutConfig; } }

        protected override void Capture()
        {
            Image image = GetComponent<Image>();
            Text text = GetComponent<Text>();
            Alpha = image != null ? image.color.a : text != null ? text.color.a : 1f;
            normal = 1f - Alpha;
        }

        protected override void Apply(bool inward, float t)
        {
            float transparency = inward ? Mathf.Lerp(TransitionInConfig.StartTransparency, normal, t)
                : Mathf.Lerp(normal, TransitionOutConfig.EndTransparency, t);
            Alpha = 1f - transparency;
            Image image = GetComponent<Image>();
            if (image != null)
            {
                Color c = image.color;
                c.a = Alpha;
                image.color = c;
            }
            Text text = GetComponent<Text>();
            if (text != null)
            {
                Color c = text.color;
                c.a = Alpha;
                text.color = c;
            }
        }
    }
}
