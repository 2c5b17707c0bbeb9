// Stand-in for the Unity engine's built-in components and assets: Camera, Animator, Animation,
// AudioSource, and blank assets. They keep what they were told; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f;

        // The first active camera on an object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.tag == "MainCamera" && c.enabled) return c;
                return null;
            }
        }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public Avatar avatar;
        public bool applyRootMotion;
        public string playing;
        /// <summary>
        /// Only records the state name; Unity's Animator actually enters the state.
        /// </summary>
        public void Play(string stateName) { playing = stateName; }
    }

    public enum WrapMode { Default, Once, Loop }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public string playing;
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
        public bool Play(string animation) { if (!clips.ContainsKey(animation)) return false; playing = animation; return true; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public AudioClip lastOneShot;
        /// <summary>
        /// Only flips isPlaying, a plain field here but a read-only property in Unity.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
    }

    public class AudioClip : Object { }
    public class AnimationClip : Object { }
    public class Avatar : Object { }
    public class Material : Object { }
    public class Sprite : Object { }
    public class RuntimeAnimatorController : Object { }

    public class TextAsset : Object
    {
        public string text = "";
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();
        public RuntimeAnimatorController runtimeAnimatorController;
        /// <summary>
        /// An unset name gives null here; Unity returns the original clip.
        /// </summary>
        public AnimationClip this[string name] { get { overrides.TryGetValue(name, out AnimationClip c); return c; } set { overrides[name] = value; } }
    }
}
