// A stand-in for the Unity engine, so that these scripts run without the engine: curves, animation,
// audio and textures, which keep their state and play or draw nothing.
using System;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField]
        Keyframe[] keys;

        public AnimationCurve()
            : this(new Keyframe[0])
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        /// <summary>Linear between keys, holding the end values beyond them; 0 with no keys.</summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    var a = keys[i - 1];
                    var b = keys[i];
                    // Unity's curves interpolate along key tangents, which a two-argument Keyframe
                    // sets flat, so Unity bends where this stub draws a straight line.
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>host: the state last played.</summary>
        public string PlayedState { get; private set; }

        public void Play(string stateName)
        {
            PlayedState = stateName;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            // Unity destroys this one-shot object once the clip has played; this stub leaves it in
            // the scene and plays nothing.
            var shot = new GameObject("One shot audio");
            shot.transform.position = position;
            var source = shot.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
        public static bool pause { get; set; }
    }

    public class RenderTexture : Object
    {
        internal readonly Color[] pixels;

        public RenderTexture(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public int width { get; private set; }
        public int height { get; private set; }

        public static RenderTexture active { get; set; }

        internal void Fill(Color color)
        {
            Array.Fill(pixels, color);
        }
    }

    public class Texture2D : Object
    {
        readonly Color[] pixels;
        readonly int width;

        public Texture2D(int width, int height)
        {
            this.width = width;
            pixels = new Color[width * height];
        }

        /// <summary>Copies RenderTexture.active's pixels in source to (destX, destY) onwards.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            var from = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                {
                    pixels[(destY + y) * width + destX + x] = from.pixels[((int)source.y + y) * from.width + (int)source.x + x];
                }
            }
        }

        /// <summary>
        /// Unity uploads the pixels to the graphics card here; this stub does nothing.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>host: reads a pixel.</summary>
        public Color GetPixel(int x, int y)
        {
            return pixels[y * width + x];
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text = "")
        {
            this.text = text;
        }

        public string text { get; private set; }
    }
}
