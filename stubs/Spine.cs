/*
 * Stand-in for the Spine runtime (Spine, Spine.Unity): a skeleton animation that remembers its
 * current animation by name and fires Complete when a non-looping one ends, a fixed short time
 * after it starts. Nothing is drawn.
 */
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        internal string name;
        internal bool loop;
        internal float time;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        internal const float Duration = 0.5f;
        TrackEntry current;

        public event TrackEntryDelegate Complete;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) =>
            current = new TrackEntry { name = animationName, loop = loop };

        internal void Update(float delta)
        {
            TrackEntry entry = current;
            if (entry == null || entry.loop || entry.time >= Duration) return;
            entry.time += delta;
            if (entry.time >= Duration) Complete?.Invoke(entry);
        }

        public override string ToString() => current == null ? "<none>" : current.name;
    }

    public class Skeleton
    {
        public bool flipX;
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public AnimationState state = new AnimationState();
        public Skeleton skeleton = new Skeleton();

        internal override void Cloned()
        {
            state = new AnimationState();
            skeleton = new Skeleton();
        }

        void Update() => state.Update(Time.deltaTime);
    }
}
