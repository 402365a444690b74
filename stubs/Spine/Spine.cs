// Stand-in for Spine (spine-csharp and spine-unity): SkeletonGraphic, SkeletonDataAsset and an AnimationState that
// keeps what was set on it (current animation per track, loop); nothing is animated or drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    /// <summary>An animation of a skeleton, known here by its name only.</summary>
    public class Animation
    {
        public string Name { get; }
        public Animation(string name) { Name = name; }
    }

    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
    }

    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        /// <summary>Replaces what plays on the track.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { TrackIndex = trackIndex, Animation = new Animation(animationName), Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>What plays on the track, or null.</summary>
        public TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out var e) ? e : null;
    }
}

namespace Spine.Unity
{
    /// <summary>Skeleton data asset (Resources gives a blank placeholder named after the request).</summary>
    public class SkeletonDataAsset : ScriptableObject
    {
    }

    /// <summary>UI renderer of a Spine skeleton.</summary>
    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
    {
        /// <summary>The asset the prefab held; a blank, unnamed one until another is set.</summary>
        public SkeletonDataAsset skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
        public string initialSkinName = "default";

        [System.NonSerialized] private Spine.AnimationState state;

        public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;

        public Spine.AnimationState AnimationState
        {
            get
            {
                if (state == null) Initialize(false);
                return state;
            }
        }

        /// <summary>Builds the skeleton state from the current asset; with overwrite, drops the old one.</summary>
        public void Initialize(bool overwrite)
        {
            if (state == null || overwrite) state = new Spine.AnimationState();
        }
    }
}
