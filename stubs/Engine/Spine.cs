// Stand-in for the Spine skeleton animation runtime (Spine.Unity): SkeletonAnimation keeps the
// animation name and loop flag it is given; nothing is animated.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public string AnimationName { get; set; } = string.Empty;
        public bool loop;
        /// <summary>Restarts the current animation (nothing to do here).</summary>
        public void Reset() { }
    }
}
