// Part of the stand-in for the Unity engine: Transform hierarchy and RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [SerializeField] internal Vector3 lp;
        [SerializeField] internal Quaternion lr = Quaternion.identity;
        [SerializeField] internal Vector3 ls = Vector3.one;
        internal Transform par;
        internal readonly List<Transform> kids = new List<Transform>();

        public Transform parent { get { return par; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }
        public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.par) if (t == p) return true; return false; }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, par)) return;
            if (p != null && p.IsChildOf(this)) throw new InvalidOperationException("parent cycle");
            Vector3 wp = position; Quaternion wr = rotation; Vector3 wsc = lossyScale;
            var before = Engine.ActiveStates(go);
            if (par != null) par.kids.Remove(this);
            par = p;
            if (p != null) p.kids.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(wsc.x, ps.x), Div(wsc.y, ps.y), Div(wsc.z, ps.z));
            }
            Engine.ParentChanged(go, before);
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
        static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = Quaternion.Normalize(value); } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 position
        {
            get { return par == null ? lp : par.TransformPoint(lp); }
            set { lp = par == null ? value : par.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return par == null ? lr : par.rotation * lr; }
            set { lr = Quaternion.Normalize(par == null ? value : Quaternion.Inverse(par.rotation) * value); }
        }
        /// <summary>
        /// This multiplies the scales and ignores the parents' rotations; Unity derives lossyScale
        /// from the world matrix, so the two differ under a rotated parent with non-uniform scale.
        /// </summary>
        public Vector3 lossyScale { get { return par == null ? ls : Mul(par.lossyScale, ls); } }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lp + lr * Mul(ls, p);
            return par == null ? v : par.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 v = par == null ? w : par.InverseTransformPoint(w);
            v = Quaternion.Inverse(lr) * (v - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }

        // AddComponent<RectTransform>() on a plain object swaps its Transform for a RectTransform.
        internal void BecomeRect()
        {
            if (this is RectTransform) return;
            var r = new RectTransform();
            r.go = go; r.lp = lp; r.lr = lr; r.ls = ls; r.par = par;
            r.awoken = true;
            if (par != null) par.kids[par.kids.IndexOf(this)] = r;
            r.kids.AddRange(kids);
            foreach (Transform k in kids) k.par = r;
            go.components[go.components.IndexOf(this)] = r;
            go.tr = r;
            destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        [SerializeField] Vector2 size = new Vector2(100, 100);
        // Anchors and pivot are not modelled: the anchored position is the local position's x,y.
        public Vector2 anchoredPosition { get { return new Vector2(lp.x, lp.y); } set { lp = new Vector3(value.x, value.y, lp.z); } }
        public Vector2 sizeDelta { get { return size; } set { size = value; } }
    }
}
