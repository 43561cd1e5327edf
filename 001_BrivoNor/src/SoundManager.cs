/*
 * Plays named sounds by spawning a child GameObject with an AudioSource for each playback and
 * recording it in a list of played sounds. FixedUpdate counts down each entry's remaining time,
 * destroying finished one-shots and respawning loops, so looping is done by recreating the source
 * each time rather than by the AudioSource itself. Names are matched in lower case, and the child
 * objects are named "Sound Object " plus the sound name, which lets pause, interrupt and resume
 * find both the records and their sources by substring.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    #region Singleton

    /// <summary>
    /// Filled lazily on first access and searched for again if the cached object has been
    /// destroyed.
    /// </summary>
    private static SoundManager _instance;

    public static SoundManager Instance
    {
        get
        {
            if (!_instance) _instance = FindAnyObjectByType<SoundManager>();

            return _instance;
        }
    }

    #endregion Singleton

    /// <summary>
    /// Configured in the inspector; several entries may share a name, and one of them is picked at
    /// random on each play.
    /// </summary>
    [SerializeField] private List<Sound> _sounds = new();
    /// <summary>
    /// One record per playback, with its source, remaining time and pause, interrupt and loop
    /// flags.
    /// </summary>
    private List<PlayedSound> _playedSounds = new();

    /// <summary>
    /// Lowercasing once here lets every lookup compare against a lowercased search name.
    /// </summary>
    private void Start()
    {
        foreach (var sound in _sounds)
        {
            sound.name = sound.name.ToLower();
        }
    }

    /// <summary>
    /// Runs on the fixed timestep, so remaining time decreases by Time.fixedDeltaTime each step and
    /// is clamped at zero.
    /// </summary>
    private void FixedUpdate()
    {
        // Records are collected and removed after the loop, since removing from a List while
        // enumerating it throws.
        var soundsToDelete = new List<PlayedSound>();

        foreach (var playedSound in _playedSounds)
        {
            // Interrupted sounds are frozen: their time does not decrease and they are neither
            // restarted nor removed.
            if (playedSound.interrupted) continue;

            if (playedSound.playTime > 0)
            {
                playedSound.playTime -= Time.fixedDeltaTime;
                playedSound.playTime = Mathf.Max(0f, playedSound.playTime);
            }

            // A paused loop that reaches zero stays in the list without restarting until it is
            // unpaused.
            if (!playedSound.paused && playedSound.playTime == 0)
            {
                // The old source object is destroyed before a loop respawns, so only one child
                // exists per playback.
                if (playedSound.source != null) Destroy(playedSound.source.gameObject);
                if (playedSound.loop)
                {
                    // A nonzero position means the record came from PlayLocalSound and is
                    // respawned with the same position and distances.
                    if (playedSound.position != Vector3.zero)
                    {
                        playedSound.source = InstantiateLocalSound(playedSound.sound, playedSound.position,
                                                                   playedSound.minDistance, playedSound.maxDistance,
                                                                   playedSound.volume, playedSound.name);

                        // Resetting the timer to the clip length schedules the next respawn; a 2.5
                        // second clip restarts about every 2.5 seconds.
                        playedSound.playTime = playedSound.sound.audioClip.length;
                    }
                    else
                    {
                        playedSound.source = InstantiateGlobalSound(playedSound.sound, playedSound.volume, playedSound.name);

                        playedSound.playTime = playedSound.sound.audioClip.length;
                    }
                }
                else
                {
                    // Finished one-shots are removed after the loop; their source was destroyed
                    // above.
                    soundsToDelete.Add(playedSound);
                }
            }
        }

        foreach (var soundToDelete in soundsToDelete)
        {
            _playedSounds.Remove(soundToDelete);
        }
    }

    /// <summary>
    /// Returns the clip length in seconds, or 0 when no sound matches the name, so callers can wait
    /// for the sound to end.
    /// </summary>
    public float PlayLocalSound(string soundName, Vector3 position, float minDistance = 1f, float maxDistance = 50f,
                                bool loop = false, float volumeOverwrite = -1, string customName = "none")
    {
        var sound = GetRandomSoundWithName(soundName);
        if (sound == null)
        {
            Debug.Log("[SoundManager] Error: No sound found with your given name " + soundName + ".");
            return 0f;
        }

        var volume = sound.volume;
        // -1 means no override; any other value, including 0, replaces the configured volume.
        if (volumeOverwrite != -1) volume = volumeOverwrite;

        var playedSound = new PlayedSound(sound, position, minDistance, maxDistance, volume);

        // The record gets the sound's own name unless a custom one is given, and pause or
        // interrupt calls match against that name.
        if (customName == "none") playedSound.name = sound.name;
        else                      playedSound.name = customName.ToLower();

        playedSound.loop = loop;

        // The unchanged custom name is passed on, and the spawn method applies its own
        // lowercasing.
        playedSound.source = InstantiateLocalSound(sound, position, minDistance, maxDistance, volume, customName);
        playedSound.playTime = sound.audioClip.length;

        _playedSounds.Add(playedSound);

        return sound.audioClip.length;
    }

    /// <summary>
    /// Same flow as PlayLocalSound, but the source is 2D, so no position or distances are stored.
    /// </summary>
    public float PlayGlobalSound(string soundName, bool loop = false, float volumeOverwrite = -1,
                                 string customName = "none")
    {
        var sound = GetRandomSoundWithName(soundName);
        if (sound == null)
        {
            Debug.Log("[SoundManager] Error: No sound found with your given name " + soundName + ".");
            return 0f;
        }

        var volume = sound.volume;
        if (volumeOverwrite != -1) volume = volumeOverwrite;

        var playedSound = new PlayedSound(sound, volume);

        if (customName == "none") playedSound.name = sound.name;
        else                      playedSound.name = customName.ToLower();

        playedSound.loop = loop;

        playedSound.source = InstantiateGlobalSound(sound, volume, customName);
        playedSound.playTime = sound.audioClip.length;

        _playedSounds.Add(playedSound);

        return sound.audioClip.length;
    }

    /// <summary>
    /// Only looping sounds can be paused; for a one-shot the call just logs and does nothing.
    /// </summary>
    public void PauseSound(string name = "all")
    {
        var playedSounds = GetPlayedSoundsByName(name);

        foreach (var playedSound in playedSounds)
        {
            // The pause flag only stops FixedUpdate from respawning or removing the loop; the
            // current source keeps playing.
            if (playedSound.loop) playedSound.paused = true;
            else                  Debug.Log("[SoundManager] Error trying to pause " + playedSound.name + ". Sound is not a loop!");
        }
    }

    public void UnpauseSound(string name = "all")
    {
        var playedSounds = GetPlayedSoundsByName(name);

        foreach (var playedSound in playedSounds)
        {
            if (playedSound.loop) playedSound.paused = false;
            else                  Debug.Log("[SoundManager] Error trying to pause " + playedSound.name + ". Sound is not a loop!");
        }
    }

    /// <summary>
    /// Pauses the matching AudioSources and marks their records interrupted, so FixedUpdate stops
    /// counting them down until ContinueLoop clears the flag.
    /// </summary>
    public void InterruptSound(string name = "all")
    {
        var playedSounds = GetPlayedSoundsByName(name);
        // Sources are found through the child object names, separately from the records, and both
        // lookups use substring matching.
        var sources = GetAudioSourcesByName(name);

        foreach (var source in sources)
        {
            source.Pause();
        }

        foreach (var playedSound in playedSounds)
        {
            playedSound.interrupted = true;
        }
    }

    public void ContinueLoop(string name = "all")
    {
        var playedSounds = GetPlayedSoundsByName(name);
        var sources = GetAudioSourcesByName(name);

        foreach (var source in sources)
        {
            source.UnPause();
        }

        foreach (var playedSound in playedSounds)
        {
            playedSound.interrupted = false;
        }
    }

    /// <summary>
    /// Builds a fully 3D source whose volume falls off linearly between the given distances, and
    /// starts it at once.
    /// </summary>
    private AudioSource InstantiateLocalSound(Sound sound, Vector3 position, float minDistance, float maxDistance,
                                               float volume, string customName)
    {
        var instantiatedSound = new GameObject();
        if (customName == "none") instantiatedSound.name = "Sound Object " + sound.name;
        else                      instantiatedSound.name = "Sound Object " + customName.ToLower();

        instantiatedSound.transform.SetParent(transform);
        instantiatedSound.transform.position = position;

        var source = instantiatedSound.AddComponent<AudioSource>();

        source.clip = sound.audioClip;
        source.volume = volume;

        // A spatial blend of 1 makes the sound fully positional.
        source.spatialBlend = 1f;

        source.rolloffMode = AudioRolloffMode.Linear;
        source.minDistance = minDistance;
        source.maxDistance = maxDistance;

        // Doppler is turned off so moving listeners do not change the pitch.
        source.dopplerLevel = 0;

        source.Play();

        return source;
    }

    /// <summary>
    /// Builds a 2D source at the manager's own position; spatialBlend 0 makes it play at the same
    /// level wherever the listener is.
    /// </summary>
    private AudioSource InstantiateGlobalSound(Sound sound, float volume, string customName)
    {
        var instantiatedSound = new GameObject();
        if (customName == "none") instantiatedSound.name = "Sound Object " + sound.name;
        else                      instantiatedSound.name = "Sound Object " + customName.ToLower();

        instantiatedSound.transform.SetParent(transform);

        var source = instantiatedSound.AddComponent<AudioSource>();

        source.clip = sound.audioClip;
        source.volume = volume;

        source.spatialBlend = 0f;

        source.Play();

        return source;
    }

    /// <summary>
    /// Returns null when nothing matches, which the play methods report and turn into a return
    /// value of 0.
    /// </summary>
    private Sound GetRandomSoundWithName(string soundName)
    {
        var sounds = GetSoundsWithName(soundName);

        if (sounds.Count == 0) return null;

        // The integer overload excludes the upper bound, so with three matches the index is 0, 1
        // or 2.
        var index = Random.Range(0, sounds.Count);

        return sounds[index];
    }

    /// <summary>
    /// Exact matches take priority over substring matches: with "step" and "step_wood", searching
    /// "Step" gives only "step", while "wood" gives "step_wood".
    /// </summary>
    public List<Sound> GetSoundsWithName(string name)
    {
        var sounds = new List<Sound>();
        var partialMatches = new List<Sound>();
        var searchName = name.ToLower();

        for (var i = 0; i < _sounds.Count; i++)
        {
            if (_sounds[i].name == searchName)
            {
                sounds.Add(_sounds[i]);
            }

            // An exact match also lands in the partial list, but that list is only returned when
            // no exact match exists.
            if (_sounds[i].name.Contains(searchName))
            {
                partialMatches.Add(_sounds[i]);
            }
        }

        return sounds.Count > 0 ? sounds : partialMatches;
    }

    /// <summary>
    /// "all" returns the tracked list itself rather than a copy; any other name is matched by
    /// substring, so "step" also matches "step_wood".
    /// </summary>
    private List<PlayedSound> GetPlayedSoundsByName(string name)
    {
        var sounds = new List<PlayedSound>();
        name = name.ToLower();

        if (name == "all") sounds = _playedSounds;
        else
        {
            foreach (var playedSound in _playedSounds)
            {
                if (playedSound.name.Contains(name)) sounds.Add(playedSound);
            }
        }

        return sounds;
    }

    /// <summary>
    /// Sources are found among the manager's children, which both spawn methods parent to this
    /// transform.
    /// </summary>
    private List<AudioSource> GetAudioSourcesByName(string name)
    {
        var sources = new List<AudioSource>();
        name = name.ToLower();

        if (name == "all")
        {
            foreach (Transform child in transform)
            {
                sources.Add(child.GetComponent<AudioSource>());
            }
        }
        else
        {
            // The prefix matches the object names given in the spawn methods, and the match is by
            // substring, as for the records.
            var checkName = "Sound Object " + name;
            foreach (Transform child in transform)
            {
                if (child.name.Contains(checkName)) sources.Add(child.GetComponent<AudioSource>());
            }
        }

        return sources;
    }
}
