// Stand-in for the Unity 5 engine's built-in components the game uses (Camera, colliders,
// renderers, audio) and its attributes. Nothing is drawn or heard: they keep their values.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public int cullingMask = -1;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Renderer : Component
    {
        private Material m_Material;

        public Material material
        {
            get
            {
                if (m_Material == null) m_Material = new Material();
                return m_Material;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public int priority = 128;
        private bool m_Playing;

        public bool isPlaying { get { return m_Playing && clip != null; } }
        public void Play() { m_Playing = true; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public enum FontStyle { Normal }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace AOT
{
    /// <summary>
    /// Stand-in for Unity's AOT.MonoPInvokeCallbackAttribute (marks native callbacks); the game's
    /// LuaInterface/Delegates.cs names the namespace, its wraps use uLua's attribute of that name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }
}
