/*
 * Switches the sibling input field between masked and plain text, then forces the label to redraw
 * so the current text changes at once.
 */
using TMPro;
using UnityEngine;
    
[RequireComponent(typeof(TMP_InputField))]
public class InputFieldPasswordVisibility : MonoBehaviour
{
    private TMP_InputField _inputField;

    private void Start()
    {
        _inputField = GetComponent<TMP_InputField>();
    }

    public void TogglePasswordVisibility()
    {
        // Any content type other than Password becomes Password.
        _inputField.contentType = _inputField.contentType == TMP_InputField.ContentType.Password
            ? TMP_InputField.ContentType.Standard
            : TMP_InputField.ContentType.Password;
        
        _inputField.ForceLabelUpdate();
    }
}
