// Stand-in for the spine-unity 2.x runtime: SkeletonAnimation records the animation it is given and
// completes a non-looping one after the length its skeleton data gives it (on the next frame when it
// gives none), calling the complete listeners; skeleton data and atlas assets are blank. Nothing is
// drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event CompleteDelegate Complete;

        internal void OnComplete(int trackIndex, int loopCount)
        {
            if (Complete != null) Complete(this, trackIndex, loopCount);
        }
    }

    public class Bone
    {
        public float worldX;
        public float worldY;
    }

    public class Skeleton
    {
        readonly Dictionary<string, Bone> m_Bones = new Dictionary<string, Bone>();

        public Bone FindBone(string boneName)
        {
            Bone bone;
            if (!m_Bones.TryGetValue(boneName, out bone))
            {
                bone = new Bone();
                m_Bones[boneName] = bone;
            }
            return bone;
        }
    }

    public class AtlasPage { }

    public class Event { }
}

public class AtlasAsset : ScriptableObject
{
    public Material[] materials = { new Material() };
}

public class SkeletonDataAsset : ScriptableObject
{
    public AtlasAsset atlasAsset;

    /// <summary>The length in seconds of the animations whose length the exported data holds.</summary>
    public Dictionary<string, float> durations = new Dictionary<string, float>();
}

public class SkeletonAnimation : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;
    public Spine.Skeleton skeleton = new Spine.Skeleton();
    public Spine.AnimationState state = new Spine.AnimationState();
    [SerializeField] string m_AnimationName;
    int m_SetFrame = -1;
    float m_EndTime;

    /// <summary>The animation set last.</summary>
    public string AnimationName { get { return m_AnimationName; } }

    public void SetAnim(string name, bool loop)
    {
        m_AnimationName = name;
        m_SetFrame = loop || name == null ? -1 : Time.frameCount;
        float duration;
        m_EndTime = skeletonDataAsset != null && name != null && skeletonDataAsset.durations.TryGetValue(name, out duration) ? Time.time + duration : 0f;
    }

    public void AddCompleteListener(Spine.AnimationState.CompleteDelegate listener)
    {
        state.Complete += listener;
    }

    public void Reset()
    {
        m_AnimationName = null;
        m_SetFrame = -1;
        skeleton = new Spine.Skeleton();
    }

    void Update()
    {
        if (m_SetFrame < 0 || Time.frameCount <= m_SetFrame || Time.time < m_EndTime) return;
        m_SetFrame = -1;
        state.OnComplete(0, 1);
    }
}
