// Stand-in for the Unity engine (not rebuilt): sound, animation, cameras and assets, all plain. A
// source that plays prints one line naming the clip; a disabled one stays silent, and so does
// one at volume 0.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        public void Play() => Sound(clip, 1);
        /// <summary>Play On Awake, on by default: a source switched on plays its clip again.</summary>
        internal override void OnEnabled() => Sound(clip, 1);
        public void PlayOneShot(AudioClip clip) => Sound(clip, 1);
        public void PlayOneShot(AudioClip clip, float volumeScale) => Sound(clip, volumeScale);

        void Sound(AudioClip played, float volumeScale)
        {
            if (enabled && played && volume * volumeScale > 0)
            {
                Console.WriteLine("[sound] " + played.name);
            }
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state that Play last jumped to.</summary>
        public string state { get; private set; }
        public void Play(string stateName) => state = stateName;
    }

    public class RenderTexture : Object
    {
        public RenderTexture(string name) => this.name = name;
        public void Release() { }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }
}
