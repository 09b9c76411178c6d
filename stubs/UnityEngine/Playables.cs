// Stand-in for UnityEngine.Playables and UnityEngine.Timeline: the types the game's timeline clips use.
using System.Reflection;

namespace UnityEngine.Playables
{
    public struct PlayableGraph { }

    public class PlayableBehaviour { }

    public struct Playable
    {
        internal object behaviour;
    }

    public struct ScriptPlayable<T> where T : class, new()
    {
        T behaviour;
        /// <summary>Each playable gets its own copy of the template's values.</summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            T copy = template == null ? new T() : (T)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(template, null);
            return new ScriptPlayable<T> { behaviour = copy };
        }
        public T GetBehaviour() { return behaviour; }
        public static implicit operator Playable(ScriptPlayable<T> p) { return new Playable { behaviour = p.behaviour }; }
        public static explicit operator ScriptPlayable<T>(Playable p) { return new ScriptPlayable<T> { behaviour = (T)p.behaviour }; }
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }
}

namespace UnityEngine.Timeline
{
    [System.Flags]
    public enum ClipCaps { None = 0, Looping = 1, Extrapolation = 2, ClipIn = 4, SpeedMultiplier = 8, Blending = 16, All = 31 }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }
}
