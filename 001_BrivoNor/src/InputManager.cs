/*
 * Owns one MainInputActions set, created in Awake and enabled or disabled along with this
 * component; Instance finds the scene's object and caches it.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    private static InputManager _instance;
    public static InputManager Instance => _instance != null ? _instance : _instance = FindAnyObjectByType<InputManager>();

    private MainInputActions _inputActions;

    private void Awake()
    {
        _inputActions = new MainInputActions();
    }

    private void OnEnable() => _inputActions.Enable();

    private void OnDisable() => _inputActions.Disable();

    public MainInputActions InputActions => _inputActions;
}
