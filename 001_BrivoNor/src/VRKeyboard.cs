/*
 * Builds an on-screen keyboard from rows of characters and types into whichever TMP input field
 * has focus. Start generates the keys and hides the keyboard. Each frame, Update opens the
 * keyboard when a field gains focus, and the left controller's menu button toggles it. Pressing a
 * key appends its character to the focused field, shift rebuilds every key from the shift rows,
 * and enter closes the keyboard and unfocuses the field.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using TMPro;
using NaughtyAttributes;

public class VRKeyboard : MonoBehaviour
{
    [Header("References")]
    [SerializeField] GameObject _holder;
    [SerializeField] GameObject _container;
    [SerializeField] GameObject _keyPrefab;
    
    [Header("Settings")]
    [SerializeField] float _spacing = 0.2f;
    [SerializeField] float _rowOffset = 2.75f;
    [SerializeField] bool _shift;
    [SerializeField] List<string> _keyboardRows = new List<string>();
    [SerializeField] List<string> _keyboardShiftRows = new List<string>();

    /// <summary>
    /// Mirrors whether _holder is active; only SetKeyboardState writes it.
    /// </summary>
    bool _keyboardState;


    void Start()
    {
        GenerateKeyboardKeys();
        SetKeyboardState(false);
    }

    private void Update()
    {
        HandleKeyboardStateInput();
        AutoShowKeyboard();
    }

    private void HandleKeyboardStateInput()
    {
        if(InputManager.Instance.InputActions.XRLeftController.Menu.WasPressedThisFrame()) // menu button toggles keyboard state
        {
            SetKeyboardState(!_keyboardState);
        }
    }

    private void AutoShowKeyboard() // automatically shows keyboard based on whether or not an input field is focused/active
    {
        // Scans every input field in the scene each frame and opens the keyboard for the first
        // focused one it finds.
        var inputFields = FindObjectsOfType<TMP_InputField>();
        foreach(var field in inputFields)
        {
            if(field.isFocused && !_keyboardState)
            {
                SetKeyboardState(true);
                break;
            }
        }
    }

    [Button]
    /// <summary>
    /// Generates all of the keys of the keyboard
    /// </summary>
    void GenerateKeyboardKeys()
    {
        // Destroy takes effect at the end of the frame, so the old keys still exist alongside the
        // new ones until then.
        foreach(Transform child in _container.transform) // deletes all existing keys
        {
            Destroy(child.gameObject);
        }

        // Each shift row must be at least as long as the normal row with the same index, or the
        // lookup below throws.
        for(int i = 0; i < _keyboardRows.Count; i++)
        {
            for(int x = 0; x < _keyboardRows[i].Length; x++)
            {
                string keyCode = _keyboardRows[i][x].ToString();
                
                if(_shift)
                {
                    keyCode = _keyboardShiftRows[i][x].ToString();
                }

                // Odd rows are shifted right by _rowOffset, and rows step down by 1 plus spacing.
                // With spacing 0.2 and offset 2.75, row 1, key 3 sits at (6.35, -1.2).
                Vector2 position = new Vector2(((i % 2 == 0 ? 0 : 1) * _rowOffset) + x + x * _spacing, -(i + (i * _spacing)));
                SpawnKeyButton(position, keyCode);
            }
        }
    }

    /// <summary>
    /// Spawns a single key button and attaches necessary pc interactable functionalities (fire listener on key pressed)
    /// </summary>
    void SpawnKeyButton(Vector2 pos, string keyCode)
    {
        // The prefab must have a TextMeshProUGUI child for the label and an Interactable component
        // whose onInteract triggers the key.
        GameObject key = Instantiate(_keyPrefab);
        key.transform.SetParent(_container.transform);
        key.GetComponentInChildren<TextMeshProUGUI>().text = keyCode;

        key.transform.localPosition = pos;
        key.transform.localRotation = Quaternion.identity;
        key.transform.localScale = Vector3.one;

        string localKeyCode = keyCode;
        Interactable pcInteractable = key.GetComponent<Interactable>();
        pcInteractable.onInteract.AddListener(() =>
        {
            OnKeyPressed(localKeyCode, pcInteractable);
        });
    }


    #region Key Mapped Functions
    public void OnShiftPressed()
    {
        _shift = !_shift;
        GenerateKeyboardKeys();
        Vibrate();
    }

    public void OnBackspacePressed()
    {
        var inputField = GetFocusedInputField();

        // An empty field, or no focused field, is left as it is. Otherwise the last character is
        // removed no matter where the caret was.
        if(inputField != null && inputField.text.Length > 0)
        {
            inputField.text = inputField.text.Substring(0, inputField.text.Length - 1);
            inputField.caretPosition = inputField.text.Length;
        }
        Vibrate();
    }

    public void OnEnterPressed()
    {
        SetKeyboardState(false);
        Vibrate();
    }

    public void OnKeyPressed(string keyCode, Interactable pcInteractable)
    {
        Debug.Log("Key Pressed: " + keyCode + " " + pcInteractable.GetComponentInChildren<TMP_Text>().text);

        Vibrate();

        // Characters are always appended at the end of the text, and the caret is then moved to
        // the end to match.
        var inputField = GetFocusedInputField();
        if(inputField != null)
        {
            inputField.text += keyCode;
            inputField.caretPosition = inputField.text.Length;
        }
    }
    #endregion


    /// <summary>
    /// Returns the first focused field in the order FindObjectsOfType gives, or null when none has
    /// focus.
    /// </summary>
    TMP_InputField GetFocusedInputField()
    {
        var inputFields = FindObjectsOfType<TMP_InputField>();
        foreach(var field in inputFields)
        {
            if(field.isFocused) return field;
        }

        return null;
    }

    void Vibrate()
    {
        Debug.Log("Vibrate Controller");
    }

    /// <summary>
    /// Toggles keyboard's state
    /// </summary>
    void SetKeyboardState(bool state)
    {
        // Opening moves the caret of the focused field to the end, because typing always appends
        // there.
        _holder.SetActive(state);
        _keyboardState = state;

        if(state) // move the caret to the end of the field
        {
            TMP_InputField inputField = GetFocusedInputField();
            if(inputField != null)
            {
                inputField.caretPosition = inputField.text.Length;
            }
        }
        else if(GetFocusedInputField() is TMP_InputField focused) // unfocus it, or AutoShowKeyboard reopens the keyboard
        {
            focused.DeactivateInputField();
        }
    }
}
