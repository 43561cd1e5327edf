/*
 * Scene object that holds scene tags set in the inspector and exposes them as static properties
 * through a lazily found instance.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
    private static Constants _instance;

    [SerializeField] private SceneTag _registerRoomScene;
    [SerializeField] private SceneTag _levelSelectorScene;
    [SerializeField] private SceneTag _feedbackRoomScene;

    public static Constants Instance
    {
        get
        {
            if (_instance != null)
            {
                return _instance;
            }

            // Found on first use and cached; if the scene has none, each static property below
            // throws because Instance is null.
            return _instance = FindAnyObjectByType<Constants>();
        }
    }

    public static SceneTag REGISTER_ROOM_SCENE => Instance._registerRoomScene;

    public static SceneTag LEVEL_SELECTOR_SCENE => Instance._levelSelectorScene;

    public static SceneTag FEEDBACK_ROOM_SCENE => Instance._feedbackRoomScene;
}
