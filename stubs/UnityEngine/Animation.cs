// Stands in for the engine's legacy animation: Animation (named states; Play, CrossFade, Blend, queued
// plays, wrap modes, with state time advanced each frame), AnimationState, AnimationClip, AnimationCurve
// (Hermite keyframes). Nothing is drawn, so sampling poses has no effect.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public sealed class AnimationClip : Object
    {
        // Clips come from imported models, which are not here.
        internal float m_length = 0f;

        public float length
        {
            get { return m_length; }
        }
    }

    public sealed class AnimationState
    {
        internal float m_fadeTarget = -1f;
        internal float m_fadeSpeed;
        internal bool m_stopWhenFaded;

        internal AnimationState(AnimationClip clip, string name, WrapMode wrapMode)
        {
            this.clip = clip;
            this.name = name;
            this.wrapMode = wrapMode;
        }

        public string name { get; }

        public AnimationClip clip { get; }

        public bool enabled { get; set; }

        public float weight { get; set; }

        public WrapMode wrapMode { get; set; }

        public float time { get; set; }

        public float speed { get; set; } = 1f;

        public float length
        {
            get { return clip != null ? clip.length : 0f; }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        internal void Stop()
        {
            enabled = false;
            time = 0f;
            weight = 0f;
            m_fadeTarget = -1f;
        }

        internal void FadeTo(float target, float fadeLength, bool stopWhenFaded)
        {
            if (fadeLength <= 0f)
            {
                weight = target;
                m_fadeTarget = -1f;
                if (stopWhenFaded && target <= 0f)
                {
                    Stop();
                }
                return;
            }
            m_fadeTarget = target;
            m_fadeSpeed = Math.Abs(target - weight) / fadeLength;
            m_stopWhenFaded = stopWhenFaded;
        }

        // One frame of playing: fades, then time by wrap mode.
        internal void Advance(float dt)
        {
            if (m_fadeTarget >= 0f)
            {
                float step = m_fadeSpeed * dt;
                weight = Math.Abs(m_fadeTarget - weight) <= step ? m_fadeTarget : weight + Math.Sign(m_fadeTarget - weight) * step;
                if (weight == m_fadeTarget)
                {
                    m_fadeTarget = -1f;
                    if (m_stopWhenFaded && weight <= 0f)
                    {
                        Stop();
                        return;
                    }
                }
            }
            time += dt * speed;
            float len = length;
            switch (wrapMode)
            {
                case WrapMode.Loop:
                case WrapMode.PingPong:
                    break;
                case WrapMode.ClampForever:
                    time = Math.Min(time, len);
                    break;
                default:
                    // With the zero clip length this stub gives, a state in Once, Clamp or the
                    // default mode stops on its first advance. In Unity it plays for the clip's
                    // length.
                    if (time >= len)
                    {
                        Stop();
                    }
                    break;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        [NonSerialized] List<AnimationState> m_states = new List<AnimationState>();
        [NonSerialized] readonly List<string> m_queue = new List<string>();
        WrapMode m_wrapMode;

        public bool playAutomatically { get; set; } = true;

        // Sets the default wrap mode, and that of every state.
        public WrapMode wrapMode
        {
            get { return m_wrapMode; }
            set
            {
                m_wrapMode = value;
                foreach (AnimationState s in m_states)
                {
                    s.wrapMode = value;
                }
            }
        }

        // A blank model's animation (missing art): every clip asked for is there, blank.
        [NonSerialized] internal bool m_blank;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state = m_states.Find(s => s.name == name);
                if (state == null && m_blank)
                {
                    AddClip(new AnimationClip { name = name }, name);
                    state = m_states[m_states.Count - 1];
                }
                return state;
            }
        }

        public bool isPlaying
        {
            get { return m_states.Exists(s => s.enabled); }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.enabled;
        }

        public AnimationClip GetClip(string name)
        {
            return this[name]?.clip;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_states.RemoveAll(s => s.name == newName);
            m_states.Add(new AnimationState(clip, newName, m_wrapMode));
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        /// <summary>
        /// The mode is ignored. Every other state is stopped and the queue is cleared, because the
        /// stub has no layers. Unity's StopSameLayer stops only the states on the target's layer.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState target = Lookup(animation);
            if (target == null)
            {
                return false;
            }
            foreach (AnimationState s in m_states)
            {
                if (s != target)
                {
                    s.Stop();
                }
            }
            m_queue.Clear();
            Start(target);
            target.weight = 1f;
            return true;
        }

        public void CrossFade(string animation)
        {
            CrossFade(animation, 0.3f);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            AnimationState target = Lookup(animation);
            if (target == null)
            {
                return;
            }
            foreach (AnimationState s in m_states)
            {
                if (s != target && s.enabled)
                {
                    s.FadeTo(0f, fadeLength, true);
                }
            }
            m_queue.Clear();
            if (!target.enabled)
            {
                Start(target);
                target.weight = 0f;
            }
            target.FadeTo(1f, fadeLength, false);
        }

        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AnimationState target = Lookup(animation);
            if (target == null)
            {
                return;
            }
            if (!target.enabled)
            {
                Start(target);
                target.weight = 0f;
            }
            target.FadeTo(targetWeight, fadeLength, false);
        }

        public void PlayQueued(string animation)
        {
            PlayQueued(animation, QueueMode.CompleteOthers);
        }

        public void PlayQueued(string animation, QueueMode queue)
        {
            if (queue == QueueMode.PlayNow || !isPlaying)
            {
                Play(animation);
            }
            else if (Lookup(animation) != null)
            {
                m_queue.Add(animation);
            }
        }

        /// <summary>
        /// Both CrossFadeQueued overloads only call PlayQueued. No fade is run and fadeLength is
        /// ignored, so the state starts at full weight. Unity cross-fades it in when its turn
        /// comes.
        /// </summary>
        public void CrossFadeQueued(string animation)
        {
            PlayQueued(animation);
        }

        public void CrossFadeQueued(string animation, float fadeLength)
        {
            PlayQueued(animation);
        }

        public void Stop()
        {
            foreach (AnimationState s in m_states)
            {
                s.Stop();
            }
            m_queue.Clear();
        }

        public void Stop(string name)
        {
            AnimationState target = Lookup(name);
            if (target != null)
            {
                target.Stop();
            }
        }

        // Poses are not computed: nothing is drawn.
        public void Sample()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return m_states.ToArray().GetEnumerator();
        }

        AnimationState Lookup(string name)
        {
            AnimationState s = this[name];
            if (s == null)
            {
                Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!");
            }
            return s;
        }

        static void Start(AnimationState s)
        {
            s.enabled = true;
            s.time = 0f;
        }

        // Called by the frame loop after Update.
        internal void Advance(float dt)
        {
            foreach (AnimationState s in m_states)
            {
                if (s.enabled)
                {
                    s.Advance(dt);
                }
            }
            if (m_queue.Count > 0 && !isPlaying)
            {
                string next = m_queue[0];
                m_queue.RemoveAt(0);
                Play(next);
            }
        }

        internal override void CopyStateFrom(Component source)
        {
            m_states = new List<AnimationState>();
            m_blank = ((Animation)source).m_blank;
            foreach (AnimationState s in ((Animation)source).m_states)
            {
                m_states.Add(new AnimationState(s.clip, s.name, s.wrapMode) { speed = s.speed });
            }
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys ?? new Keyframe[0];
        }

        // Hermite interpolation between the keys around t; clamped outside them.
        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            Keyframe last = keys[keys.Length - 1];
            if (time >= last.time)
            {
                return last.value;
            }
            int i = 1;
            while (keys[i].time < time)
            {
                i++;
            }
            Keyframe a = keys[i - 1];
            Keyframe b = keys[i];
            float dt = b.time - a.time;
            float t = (time - a.time) / dt;
            float t2 = t * t;
            float t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value
                + (t3 - 2f * t2 + t) * a.outTangent * dt
                + (-2f * t3 + 3f * t2) * b.value
                + (t3 - t2) * b.inTangent * dt;
        }
    }
}
