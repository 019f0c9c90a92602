// Stand-in for the Spine runtime (Spine, Spine.Unity), a Unity animation package that no registry
// serves: a skeleton prints its skin and each animation it is set to.
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        internal Unity.SkeletonGraphic skeleton;

        public void SetAnimation(int trackIndex, string animationName, bool loop) =>
            Engine.print(skeleton.gameObject, "animation: " + animationName);
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        string skin;

        public string initialSkinName
        {
            get => skin;
            set
            {
                if (value == skin) return;
                skin = value;
                Engine.print(gameObject, "skin: " + value);
            }
        }

        public AnimationState AnimationState => new AnimationState { skeleton = this };
    }
}
