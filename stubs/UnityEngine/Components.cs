// Stand-in for the Unity engine, not a rebuild of it: components that only hold state. Nothing is
// heard, drawn or animated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, where it turns false when a clip that
        /// does not loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    // Parameters are only kept; a trigger reads as a bool that stays set.
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0f;
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
    }

    public class Cloth : Component
    {
        public Vector3 externalAcceleration;
        public Vector3 randomAcceleration;
    }

    public class LineRenderer : Component
    {
        /// <summary>
        /// Holds exactly two points with no positionCount to change, while Unity's LineRenderer
        /// lets the count be set.
        /// </summary>
        [NonSerialized] readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class SpriteRenderer : Behaviour
    {
    }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class Canvas : Behaviour
    {
    }

    public class Material : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class Image : Behaviour
    {
        float fill = 1f;
        public Material material;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }
}
