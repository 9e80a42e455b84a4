// Stand-in for the engine's assets and media (not the engine): Animation, AudioSource, WWW, WaitForSeconds,
// Texture2D and Mesh, holding state only; nothing is played, drawn or sent over a network.
using System;
using System.IO;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default, Once, Loop
    }

    public enum QueueMode
    {
        CompleteOthers, PlayNow
    }

    // Play starts a clip at once; a cross-fade keeps the clip before it playing for the fade's length.
    public class Animation : Component
    {
        public WrapMode wrapMode;
        public string clip;
        public string fading;
        float fadeEnd;

        public void Play(string animation)
        {
            clip = animation;
            fading = null;
        }

        public void CrossFade(string animation, float fadeLength = 0.3f)
        {
            if (animation == clip) return;
            fading = clip;
            fadeEnd = Time.time + fadeLength;
            clip = animation;
        }

        public void CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
        {
            CrossFade(animation, fadeLength);
        }

        public bool IsPlaying(string animation)
        {
            return animation == clip || (animation == fading && Time.time < fadeEnd);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;
        public float pitch = 1;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    // Reads a file:// url at once; a file that can't be read leaves an error text and no bytes.
    public class WWW
    {
        public byte[] bytes = new byte[0];
        public string error;
        public bool isDone = true;

        public WWW(string url)
        {
            try
            {
                bytes = File.ReadAllBytes(new Uri(url).LocalPath);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
    }
}
