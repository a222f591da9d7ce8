// Stand-in for HOTween (Holoville.HOTween): tweens a named property or field by reflection over the frames Player.RunFrame runs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Holoville.HOTween
{
    /// <summary>
    /// Fewer eases than HOTween, which also has Quart, Quint, Expo, Circ, Elastic, Back and
    /// curve-based ones.
    /// </summary>
    public enum EaseType { Linear, EaseInSine, EaseOutSine, EaseInOutSine, EaseInQuad, EaseOutQuad, EaseInOutQuad, EaseInCubic, EaseOutCubic, EaseInOutCubic, EaseInBounce, EaseOutBounce, EaseInOutBounce }
    public enum LoopType { Restart, Yoyo, Incremental }

    /// <summary>
    /// Empty here; HOTween's interface also declares members such as Play, Pause, Kill and state
    /// properties, so nothing can be called through it.
    /// </summary>
    public interface IHOTweenComponent
    {
    }

    public static class HOTween
    {
        static readonly List<ABSTween> running = new List<ABSTween>();

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            Tweener t = new Tweener(target, duration, parms);
            running.Add(t);
            return t;
        }

        internal static void Play(ABSTween t) { if (!running.Contains(t)) running.Add(t); }
        internal static void Remove(ABSTween t) { running.Remove(t); }

        internal static void Tick(float dt)
        {
            foreach (ABSTween t in running.ToArray()) if (!t.Advance(dt)) running.Remove(t);
        }

        internal static void Clear() { running.Clear(); }
    }

    public abstract class ABSTween : IHOTweenComponent
    {
        protected float elapsed;
        internal bool killed, complete;
        public abstract float duration { get; }
        // Moves the tween to that time; false once it is over.
        internal abstract bool GoTo(float time);
        internal bool Advance(float dt) { if (killed) return false; elapsed += dt; return GoTo(elapsed); }
    }

    /// <summary>
    /// Only these options exist; HOTween's TweenParms also sets callbacks such as OnComplete, an id
    /// and auto-kill, none of which can be given here.
    /// </summary>
    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal float delay;
        internal bool speedBased;

        public TweenParms Prop(string propName, object endVal) { props.Add(new KeyValuePair<string, object>(propName, endVal)); return this; }
        public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
        public TweenParms Loops(int count, LoopType type) { loops = count; loopType = type; return this; }
        public TweenParms Delay(float seconds) { delay = seconds; return this; }
        public TweenParms SpeedBased(bool value) { speedBased = value; return this; }
    }

    /// <summary>
    /// Has no Play, Pause, Kill or Restart, unlike HOTween's Tweener; it runs from To until it is
    /// complete or its Unity target is destroyed.
    /// </summary>
    public class Tweener : ABSTween
    {
        class Plug { public MemberInfo member; public Type type; public float[] from, to; }

        readonly object target;
        readonly TweenParms p;
        float loopDuration;
        List<Plug> plugs;

        internal Tweener(object target, float duration, TweenParms parms) { this.target = target; loopDuration = duration; p = parms ?? new TweenParms(); }

        public override float duration { get { return p.delay + (p.speedBased && plugs == null ? 0f : loopDuration) * Math.Max(p.loops, 1); } }

        internal override bool GoTo(float time)
        {
            if (target is UnityEngine.Object uo && !uo) { killed = true; return false; }
            float t = time - p.delay;
            if (t < 0f) return true;
            if (plugs == null) Begin();
            int loop = loopDuration > 0f ? (int)(t / loopDuration) : int.MaxValue;
            bool done = p.loops >= 0 && loop >= p.loops;
            if (done) loop = Math.Max(p.loops, 1) - 1;
            float k = done ? 1f : (t - loop * loopDuration) / loopDuration;
            if (p.loopType == LoopType.Yoyo && loop % 2 == 1) k = 1f - k;
            k = Ease(p.ease, k);
            foreach (Plug pl in plugs)
            {
                float[] v = new float[pl.from.Length];
                for (int i = 0; i < v.Length; i++)
                {
                    float d = pl.to[i] - pl.from[i];
                    v[i] = pl.from[i] + d * k + (p.loopType == LoopType.Incremental ? d * loop : 0f);
                }
                Set(pl, v);
            }
            complete = done;
            return !done;
        }

        // Takes the start values when the tween starts (after its delay).
        void Begin()
        {
            plugs = new List<Plug>();
            float distance = 0f;
            foreach (KeyValuePair<string, object> kv in p.props)
            {
                Type tt = target.GetType();
                MemberInfo m = (MemberInfo)tt.GetProperty(kv.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?? tt.GetField(kv.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m == null) { UnityEngine.Debug.LogWarning("HOTween: " + tt.Name + " has no property " + kv.Key); continue; }
                Type type = m is PropertyInfo pi ? pi.PropertyType : ((FieldInfo)m).FieldType;
                Plug pl = new Plug { member = m, type = type, from = ToFloats(Get(m)) };
                pl.to = ToFloats(type.IsPrimitive && kv.Value is IConvertible ? Convert.ChangeType(kv.Value, type) : kv.Value);
                if (pl.from == null || pl.to == null || pl.from.Length != pl.to.Length) { UnityEngine.Debug.LogWarning("HOTween: cannot tween " + kv.Key); continue; }
                float sq = 0f;
                for (int i = 0; i < pl.from.Length; i++) sq += (pl.to[i] - pl.from[i]) * (pl.to[i] - pl.from[i]);
                distance = Math.Max(distance, (float)Math.Sqrt(sq));
                plugs.Add(pl);
            }
            // Speed based: the duration given was units per second.
            if (p.speedBased) loopDuration = loopDuration > 0f ? distance / loopDuration : 0f;
        }

        object Get(MemberInfo m) { return m is PropertyInfo pi ? pi.GetValue(target) : ((FieldInfo)m).GetValue(target); }

        void Set(Plug pl, float[] v)
        {
            object val;
            if (pl.type == typeof(float)) val = v[0];
            else if (pl.type == typeof(int)) val = (int)Math.Round(v[0]);
            else if (pl.type == typeof(UnityEngine.Vector3)) val = new UnityEngine.Vector3(v[0], v[1], v[2]);
            else if (pl.type == typeof(UnityEngine.Vector2)) val = new UnityEngine.Vector2(v[0], v[1]);
            else if (pl.type == typeof(UnityEngine.Color)) val = new UnityEngine.Color(v[0], v[1], v[2], v[3]);
            else { UnityEngine.Quaternion q = new UnityEngine.Quaternion(v[0], v[1], v[2], v[3]); val = UnityEngine.Quaternion.Lerp(q, q, 0f); } // normalized
            if (pl.member is PropertyInfo pi) pi.SetValue(target, val); else ((FieldInfo)pl.member).SetValue(target, val);
        }

        /// <summary>
        /// Only float, int, double, Vector2, Vector3, Color and Quaternion values convert; other
        /// members, such as a Vector4, Rect or string that HOTween can tween, are skipped with a
        /// warning in Begin.
        /// </summary>
        static float[] ToFloats(object o)
        {
            switch (o)
            {
                case float f: return new[] { f };
                case int i: return new[] { (float)i };
                case double d: return new[] { (float)d };
                case UnityEngine.Vector3 v: return new[] { v.x, v.y, v.z };
                case UnityEngine.Vector2 v2: return new[] { v2.x, v2.y };
                case UnityEngine.Color c: return new[] { c.r, c.g, c.b, c.a };
                case UnityEngine.Quaternion q: return new[] { q.x, q.y, q.z, q.w };
            }
            return null;
        }

        static float Bounce(float k)
        {
            if (k < 1f / 2.75f) return 7.5625f * k * k;
            if (k < 2f / 2.75f) { k -= 1.5f / 2.75f; return 7.5625f * k * k + 0.75f; }
            if (k < 2.5f / 2.75f) { k -= 2.25f / 2.75f; return 7.5625f * k * k + 0.9375f; }
            k -= 2.625f / 2.75f;
            return 7.5625f * k * k + 0.984375f;
        }

        internal static float Ease(EaseType e, float k)
        {
            switch (e)
            {
                case EaseType.Linear: return k;
                case EaseType.EaseInSine: return 1f - (float)Math.Cos(k * Math.PI / 2);
                case EaseType.EaseOutSine: return (float)Math.Sin(k * Math.PI / 2);
                case EaseType.EaseInOutSine: return 0.5f - 0.5f * (float)Math.Cos(k * Math.PI);
                case EaseType.EaseInQuad: return k * k;
                case EaseType.EaseOutQuad: return k * (2f - k);
                case EaseType.EaseInOutQuad: return k < 0.5f ? 2f * k * k : -1f + (4f - 2f * k) * k;
                case EaseType.EaseInCubic: return k * k * k;
                case EaseType.EaseOutCubic: { float m = k - 1f; return m * m * m + 1f; }
                case EaseType.EaseInOutCubic: return k < 0.5f ? 4f * k * k * k : 1f - (float)Math.Pow(-2 * k + 2, 3) / 2f;
                case EaseType.EaseInBounce: return 1f - Bounce(1f - k);
                case EaseType.EaseOutBounce: return Bounce(k);
                default: return k < 0.5f ? (1f - Bounce(1f - 2f * k)) / 2f : (1f + Bounce(2f * k - 1f)) / 2f;
            }
        }
    }

    // Tweens played one after another.
    public class Sequence : ABSTween
    {
        readonly List<KeyValuePair<float, ABSTween>> items = new List<KeyValuePair<float, ABSTween>>();
        float end;

        /// <summary>
        /// Takes no SequenceParms, unlike HOTween, so a sequence here cannot loop or carry
        /// callbacks.
        /// </summary>
        public Sequence() { }
        public override float duration { get { return end; } }

        // Appends the tween at the sequence's end; returns the new total duration.
        public float Append(IHOTweenComponent twMember)
        {
            ABSTween t = (ABSTween)twMember;
            HOTween.Remove(t);
            items.Add(new KeyValuePair<float, ABSTween>(end, t));
            end += t.duration;
            return end;
        }

        public void Play() { HOTween.Play(this); }

        internal override bool GoTo(float time)
        {
            bool over = true;
            foreach (KeyValuePair<float, ABSTween> it in items)
            {
                if (it.Value.killed || it.Value.complete) continue;
                if (time < it.Key) { over = false; break; }
                if (it.Value.GoTo(time - it.Key)) { over = false; break; }
            }
            complete = over;
            return !over;
        }
    }
}
