// Stand-in for the Unity engine and the sound device: a sound played is a line on standard output.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound: {0} at volume {1}", clip.name, volumeScale));
    }
}
