// Stand-in for the "Beautiful Transitions" asset (FlipWebApps): components that move, scale or fade
// their object over a duration (scaled time, run in Update) and raise OnTransitionComplete.
// TransitionIn goes from the In config's start value to the object's normal value (read in Awake);
// TransitionOut goes from the normal value to the Out config's end value. Move works on
// localPosition, Scale on localScale, Fade (in only) on the alpha of an Image or Text on the object
// (Transparency 0 = opaque, 1 = invisible). Rotate is only referenced, never played.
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

    /// <summary>Only referenced by the scripts; nothing plays it.</summary>
    public class TransitionRotate : MonoBehaviour
    {
    }

    /// <summary>Fades in only: nothing fades one out.</summary>
    public class TransitionFade : TransitionBase
    {
        [Serializable]
        public class InSettings : TransitionInSettings { public float StartTransparency = 1f; }

        public InSettings TransitionInConfig = new InSettings();
        float normal;

        protected override TransitionInSettings InConfig { get { return TransitionInConfig; } }
        protected override TransitionSettings OutConfig { get { return null; } }

        protected override void Capture()
        {
            Image image = GetComponent<Image>();
            Text text = GetComponent<Text>();
            normal = 1f - (image != null ? image.color.a : text != null ? text.color.a : 1f);
        }

        protected override void Apply(bool inward, float t)
        {
            float alpha = 1f - Mathf.Lerp(TransitionInConfig.StartTransparency, normal, t);
            Image image = GetComponent<Image>();
            if (image != null)
            {
                Color c = image.color;
                c.a = alpha;
                image.color = c;
            }
            Text text = GetComponent<Text>();
            if (text != null)
            {
                Color c = text.color;
                c.a = alpha;
                text.color = c;
            }
        }
    }
}
