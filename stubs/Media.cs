// Stand-in for Unity's rendering, sound and animation components (Renderer, Material, Light, Sprite,
// AudioSource, Animation, Animator): no picture and no sound device; clips only keep time and send their
// events to the object's scripts.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;

        public void SetTextureOffset(string propertyName, Vector2 offset) => mainTextureOffset = offset;
    }

    public class Light : Behaviour
    {
        public Color color;
    }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AnimationClip : Object
    {
        public readonly float length;
        public readonly (float time, string functionName)[] events;

        public AnimationClip(string name, float length, params (float, string)[] events)
        {
            this.name = name;
            this.length = length;
            this.events = events;
        }
    }

    /// <summary>
    /// Shared by Animation and Animator: plays one of the clips the scene gave the object and sends each
    /// event to the object's scripts when the clip's time reaches it.
    /// </summary>
    public class ClipPlayer : Behaviour
    {
        public readonly List<AnimationClip> clips = new List<AnimationClip>();
        public AnimationClip current { get; private set; }
        float time;

        public bool isPlaying => current != null;

        internal void Begin(string clip)
        {
            current = clips.Find(c => c.name == clip);
            time = 0;
        }

        internal void Advance(float dt)
        {
            var clip = current;
            if (clip == null) return;
            float from = time;
            time += dt;
            foreach (var (at, function) in clip.events)
                if (at >= from && at < time && current == clip) Engine.Send(gameObject, function);
            if (current == clip && time > clip.length) current = null;
        }
    }

    public class Animation : ClipPlayer
    {
        public void Play() => Begin(clips[0].name);
        public void Play(string animation) => Begin(animation);
    }

    public class Animator : ClipPlayer
    {
        public void SetTrigger(string name) => Begin(name);
    }
}
