// Stand-in for the Unity engine (not rebuilt): sound, animation, cameras and assets, all plain. A
// source that plays prints one line naming the clip; a disabled one stays silent.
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

        public void Play() => Sound(clip);
        public void PlayOneShot(AudioClip clip) => Sound(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale) => Sound(clip);

        void Sound(AudioClip played)
        {
            if (enabled && played)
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
