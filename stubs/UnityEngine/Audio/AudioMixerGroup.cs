// Stand-in for Unity's UnityEngine.Audio namespace (imported by Sound.cs; nothing of it is called).
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}
