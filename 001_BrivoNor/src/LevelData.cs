using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Serialization;

[CreateAssetMenu(fileName = "LevelData", menuName = "Scenes/Level Data")]
public class LevelData : ScriptableObject, ISerializationCallbackReceiver
{
    /// <summary>
    /// Keeps older assets loadable: the former Scenes field is read into here and then moved into
    /// _scenes.
    /// </summary>
    [SerializeField, HideInInspector, FormerlySerializedAs("Scenes")]
    private SceneTag[] _legacyScenes;

    [SerializeField]
    private LevelScene[] _scenes = System.Array.Empty<LevelScene>();

    /// <summary>
    /// The level scenes.
    /// </summary>
    public LevelScene[] Scenes
    {
        get => _scenes;
        set => _scenes = value;
    }

    public void OnBeforeSerialize()
    {
        // Nothing to do.
    }

    /// <summary>
    /// Moves old data only when the new array is empty, so data already in the new format is never
    /// overwritten.
    /// </summary>
    public void OnAfterDeserialize()
    {
        // If the legacy array has content, convert it to the new structure and
        // clear the legacy array to avoid overwriting newer data later.
        if (_legacyScenes == null || _legacyScenes.Length == 0)
            return;

        if (_scenes is { Length: > 0 })
            return;

        _scenes = System.Array.ConvertAll(_legacyScenes, scene => new LevelScene(scene));
        // Clearing the old array means the next save no longer writes it, so the move happens only
        // once.
        _legacyScenes = null;
    }
}
