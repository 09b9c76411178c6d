// Stand-in for the Spine runtime (Spine, Spine.Unity): nothing is drawn or animated; SetAnimation
// raises Complete after a nominal duration of game time, and again each loop when looping.
using UnityEngine;

namespace Spine
{
    /// <summary>
    /// Completes every animation after one second of game time whatever its name, then clears a
    /// non-looping track; the Spine runtime uses each animation's own length and poses the
    /// skeleton.
    /// </summary>
    public class TrackEntry
    {
        public string AnimationName;
        public bool Loop;
        internal float elapsed;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public event TrackEntryDelegate Complete;
        public const float NominalDuration = 1f;
        TrackEntry current;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            current = new TrackEntry { AnimationName = animationName, Loop = loop };
            return current;
        }
        public void ClearTracks() { current = null; }

        internal void Update(float dt)
        {
            if (current == null) return;
            TrackEntry entry = current;
            entry.elapsed += dt;
            if (entry.elapsed < NominalDuration) return;
            entry.elapsed -= NominalDuration;
            if (!entry.Loop && current == entry) current = null;
            if (Complete != null) Complete(entry);
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        readonly Spine.AnimationState animationState = new Spine.AnimationState();
        public Spine.AnimationState AnimationState { get { return animationState; } }
        public Spine.AnimationState state { get { return animationState; } }
        void Update() { animationState.Update(Time.deltaTime); }
    }
}
