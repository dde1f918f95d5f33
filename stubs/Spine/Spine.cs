// Stand-in for the Spine runtime (Spine, Spine.Unity, pre-3.5 event API): timed animation tracks raising Start/Event/Complete/End; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
    public class EventData
    {
        public string Name { get; }
        public EventData(string name) { Name = name; }
    }

    public class Event
    {
        public EventData Data { get; }
        public float Time { get; }
        public Event(float time, EventData data) { Time = time; Data = data; }
    }

    public class Animation
    {
        public string Name { get; }
        public float Duration { get; set; }
        public List<Event> Events { get; } = new List<Event>();
        public Animation(string name, float duration) { Name = name; Duration = duration; }
    }

    public class SkeletonData
    {
        public List<Animation> Animations { get; } = new List<Animation>();
        public Animation FindAnimation(string name) => Animations.Find(a => a.Name == name);
    }

    public class Skeleton
    {
        public SkeletonData Data { get; }
        // The pose comes from this animation at this time; the setup pose has none.
        internal Animation poseAnimation;
        internal float poseTime;
        public Skeleton(SkeletonData data) { Data = data; }
        public void SetToSetupPose() { poseAnimation = null; poseTime = 0; }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float TimeScale { get; set; } = 1;
        public float Time { get; set; }
        public float Delay { get; set; }
        internal TrackEntry next;
    }

    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
        public event StartEndDelegate Start, End;
        public event EventDelegate Event;
        public event CompleteDelegate Complete;
        public float TimeScale { get; set; } = 1;
        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data) { this.data = data; }

        // An animation that the data doesn't know lasts one second.
        TrackEntry NewEntry(string name, bool loop) => new TrackEntry { Animation = data.FindAnimation(name) ?? new Animation(name, 1), Loop = loop };

        public TrackEntry GetCurrent(int trackIndex) => trackIndex < tracks.Count ? tracks[trackIndex] : null;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            // Real Spine throws an ArgumentException when the name is not in the skeleton data.
            // Here NewEntry gives an unknown name a one-second animation instead, so SetAnimation
            // and AddAnimation never fail.
            var e = NewEntry(animationName, loop);
            SetCurrent(trackIndex, e);
            return e;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var e = NewEntry(animationName, loop);
            var last = GetCurrent(trackIndex);
            if (last == null) { SetCurrent(trackIndex, e); return e; }
            while (last.next != null) last = last.next;
            last.next = e;
            e.Delay = delay <= 0 ? Math.Max(0, delay + last.Animation.Duration) : delay;
            return e;
        }

        public void ClearTracks() { for (int i = 0; i < tracks.Count; i++) ClearTrack(i); }

        public void ClearTrack(int trackIndex)
        {
            if (GetCurrent(trackIndex) == null) return;
            End?.Invoke(this, trackIndex);
            tracks[trackIndex] = null;
        }

        void SetCurrent(int i, TrackEntry e)
        {
            while (tracks.Count <= i) tracks.Add(null);
            if (tracks[i] != null) End?.Invoke(this, i);
            tracks[i] = e;
            Start?.Invoke(this, i);
        }

        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                var c = tracks[i];
                if (c == null) continue;
                float last = c.Time, now = last + delta * c.TimeScale, d = c.Animation.Duration;
                c.Time = now;
                foreach (var ev in c.Animation.Events)
                {
                    if (!c.Loop || d <= 0) { if (last < ev.Time && ev.Time <= now) Event?.Invoke(this, i, ev); }
                    else for (float at = (float)Math.Floor(last / d) * d + ev.Time; at <= now; at += d) if (at > last) Event?.Invoke(this, i, ev);
                    if (tracks[i] != c) break;
                }
                if (tracks[i] != c) continue;
                if (d > 0 ? (c.Loop ? (int)(now / d) > (int)(last / d) : last < d && now >= d) : last == 0 && now > 0)
                    Complete?.Invoke(this, i, d > 0 ? (int)(now / d) : 1);
                if (tracks[i] != c) continue;
                if (c.next != null) { if (now >= c.next.Delay) { var n = c.next; n.Time = now - n.Delay; SetCurrent(i, n); } }
                else if (!c.Loop && now >= d) ClearTrack(i);
            }
        }

        public void Apply(Skeleton skeleton)
        {
            // Real Apply poses the skeleton's bones from every track in order. Here nothing is
            // posed: the last non-null track only sets poseAnimation and a wrapped or clamped
            // time. For example, 2.5 s into a looping 1 s animation gives 0.5.
            foreach (var c in tracks)
                if (c != null) { skeleton.poseAnimation = c.Animation; skeleton.poseTime = c.Loop && c.Animation.Duration > 0 ? c.Time % c.Animation.Duration : Math.Min(c.Time, c.Animation.Duration); }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        public SkeletonData skeletonData;
        /// <summary>
        /// The real asset reads its skeleton file, and quiet only silences errors. Here the data
        /// starts empty and quiet is ignored, so animations exist only as Build adds them.
        /// </summary>
        public SkeletonData GetSkeletonData(bool quiet) => skeletonData ??= new SkeletonData();

        // animations: what the exported skeleton data holds and a placeholder lacks, from bundle lines: "fire@0.06" (a duration) or
        // "fire:Bullet@0.03" (an event at that time).
        internal static void Build(SkeletonDataAsset asset, out Skeleton skeleton, out AnimationState state, string[] animations = null)
        {
            var data = asset != null ? asset.GetSkeletonData(true) : new SkeletonData();
            foreach (var e in animations ?? new string[0])
            {
                var p = e.Split(':', '@');
                var a = data.FindAnimation(p[0]);
                if (a == null) data.Animations.Add(a = new Animation(p[0], 1));
                float t = float.Parse(p[^1], System.Globalization.CultureInfo.InvariantCulture);
                if (p.Length == 2) a.Duration = t;
                else if (!a.Events.Exists(x => x.Data.Name == p[1] && x.Time == t)) a.Events.Add(new Event(t, new EventData(p[1])));
            }
            skeleton = new Skeleton(data);
            state = new AnimationState(data);
        }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public bool loop;
        public AnimationState state;
        Skeleton skeleton;
        public Skeleton Skeleton { get { Initialize(false); return skeleton; } }

        public string AnimationName
        {
            get { Initialize(false); return state.GetCurrent(0)?.Animation.Name; }
            set
            {
                if (value == AnimationName) return;
                if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
                else state.SetAnimation(0, value, loop);
            }
        }

        public void Initialize(bool overwrite)
        {
            if (state != null && !overwrite) return;
            SkeletonDataAsset.Build(skeletonDataAsset, out skeleton, out state);
        }

        void Awake() => Initialize(false);

        void Update()
        {
            Initialize(false);
            state.Update(Time.deltaTime);
            state.Apply(skeleton);
        }
    }

    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string startingAnimation;
        public bool startingLoop;
        public string[] animations; // stand-in only: see SkeletonDataAsset.Build
        AnimationState state;
        Skeleton skeleton;
        public AnimationState AnimationState { get { Initialize(false); return state; } }
        public Skeleton Skeleton { get { Initialize(false); return skeleton; } }

        public void Initialize(bool overwrite)
        {
            if (state != null && !overwrite) return;
            SkeletonDataAsset.Build(skeletonDataAsset, out skeleton, out state, animations);
            if (!string.IsNullOrEmpty(startingAnimation)) state.SetAnimation(0, startingAnimation, startingLoop);
        }

        protected override void Awake() { base.Awake(); Initialize(false); }

        void Update()
        {
            Initialize(false);
            state.Update(Time.deltaTime);
            state.Apply(skeleton);
        }
    }
}
