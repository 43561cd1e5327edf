/*
 * Names a scene and its flags; IsGameScene tests the Game bit, and GetBuildIndex maps the name to
 * a build index.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

[CreateAssetMenu(menuName = "Scenes/Scene Tag", fileName = "New Scene Tag")]
public class SceneTag : ScriptableObject
{
    [SerializeField] private string _sceneName;
    [SerializeField] private SceneTagFlags _flags;

    public string SceneName => _sceneName;
    public SceneTagFlags Flags => _flags;

    public bool IsGameScene => (_flags & SceneTagFlags.Game) != 0;

    public int GetBuildIndex()
    {
        // Compares file names without folder or extension, so the first scene in build order with
        // that name wins; -1 with a logged error means none matched.
        for (var i = 0; i < SceneManager.sceneCountInBuildSettings; i++)
        {
            var scenePath = SceneUtility.GetScenePathByBuildIndex(i);
            var sceneName = Path.GetFileNameWithoutExtension(scenePath);
            
            if (sceneName == _sceneName)
                return i;
        }
			
        Debug.LogError($"Scene '{_sceneName}' is not enabled in Build Settings.", this);
        return -1;
    }
}
