/*
 * Maps case-sensitive string keys to video clips and optional subtitle localization keys for
 * IntroManager. TryGetVideo builds an ordinal dictionary on first use, and OnEnable and OnValidate
 * discard it so the next lookup picks up edits. GetValidationErrors reports empty, unkeyed,
 * duplicate and clipless entries in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

[CreateAssetMenu(fileName = "Video Database", menuName = "Videos/Video Database")]
public sealed class VideoDatabase : ScriptableObject {
    [Serializable]
    public sealed class Entry {
        [Tooltip("Video filename without its extension. Keys are case-sensitive.")]
        [SerializeField] private string _key;
        [SerializeField] private VideoClip _clip;
        [Tooltip("Optional localization key for the whole subtitle track, including <time=mm:ss.fff> tags.")]
        [SerializeField] private string _subtitleLocalizationKey;

        public string Key => _key;
        public VideoClip Clip => _clip;
        public string SubtitleLocalizationKey => _subtitleLocalizationKey;
    }

    private Dictionary<string, Entry> _lookup;
    [SerializeField] private List<Entry> _videos = new();

    public IReadOnlyList<Entry> Videos => _videos;

    public bool TryGetVideo(string key, out Entry video) {
        video = null;
        if (string.IsNullOrWhiteSpace(key)) return false;
        if (_lookup == null) BuildLookup();
        // A key that is missing, stored as null because it is duplicated, or attached to an entry
        // with no clip all fail the same way.
        if (!_lookup.TryGetValue(key, out Entry entry) || entry == null || entry.Clip == null) return false;
        video = entry;
        return true;
    }

    public IEnumerable<string> GetValidationErrors() {
        HashSet<string> keys = new(StringComparer.Ordinal);
        for (int i = 0; i < _videos.Count; ++i) {
            Entry video = _videos[i];
            // Entry numbers in the messages start at 1, so index 0 is reported as entry 1.
            if (video == null) yield return $"Video entry {i + 1} is empty.";
            else {
                if (string.IsNullOrWhiteSpace(video.Key)) yield return $"Video entry {i + 1} has no key.";
                else if (!keys.Add(video.Key)) yield return $"Duplicate video key: '{video.Key}'.";
                // The clip check runs for unkeyed and duplicate entries too, so one entry can
                // yield two messages.
                if (video.Clip == null) yield return $"Video '{video.Key}' has no clip.";
            }
        }
    }

    private void BuildLookup() {
        _lookup = new Dictionary<string, Entry>(StringComparer.Ordinal);
        foreach (Entry video in _videos) {
            if (video == null || string.IsNullOrWhiteSpace(video.Key)) continue;
            // A duplicated key is mapped to null, so TryGetVideo rejects every copy instead of
            // choosing one. A third copy leaves it null again.
            if (!_lookup.TryAdd(video.Key, video)) _lookup[video.Key] = null;
        }
    }

    /// <summary>
    /// Dropping the cache here makes the next TryGetVideo rebuild it from the current list.
    /// </summary>
    private void OnEnable() => _lookup = null;

    private void OnValidate() => _lookup = null;
}
