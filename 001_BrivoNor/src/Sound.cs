/*
 * Sound pairs a name and an AudioClip with a volume, and is serializable so it can be listed and
 * edited in the Inspector. PlayedSound is a plain record of one playback of a Sound: where and how
 * loud it plays, plus flags for looping, pausing and interruption.
 */
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip audioClip;
    [Range(0f, 1f)]
    public float volume;

    public Sound(string name, AudioClip audioClip)
    {
        this.name = name;
        this.audioClip = audioClip;
        // Defaults to full volume; the Range attribute limits only Inspector edits to 0 to 1.
        volume = 1;
    }
}

[System.Serializable]
public class PlayedSound
{
    /// <summary>
    /// Neither constructor sets this, so it stays null until assigned elsewhere.
    /// </summary>
    public string name;
    public AudioSource source;
    public Sound sound;
    public Vector3 position;
    public float minDistance;
    public float maxDistance;
    public float playTime;
    public float volume;
    public bool loop;
    public bool paused;
    public bool interrupted;

    /// <summary>
    /// Non-positional sound: position and the distance range keep their default zero values.
    /// </summary>
    public PlayedSound(Sound _sound, float _volume)
    {
        // Every new playback starts with no AudioSource, at playTime 0, and not looping, paused or
        // interrupted; the positional constructor below starts the same way.
        source = null;
        sound = _sound;
        volume = _volume;
        playTime = 0f;
        loop = false;
        paused = false;
        interrupted = false;
    }

    public PlayedSound(Sound _sound, Vector3 _position, float _minDistance, float _maxDistance, float _volume)
    {
        source = null;
        sound = _sound;
        position = _position;
        minDistance = _minDistance;
        maxDistance = _maxDistance;
        volume = _volume;
        playTime = 0f;
        loop = false;
        paused = false;
        interrupted = false;
    }
}
