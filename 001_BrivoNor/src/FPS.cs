/*
 * Shows the frame rate as a whole number: Update samples it every frame, and a repeating call
 * started in Awake writes it to the text every _updateInterval seconds.
 */
using TMPro;
using UnityEngine;

[RequireComponent(typeof(TMP_Text))]
public class FPS : MonoBehaviour
{
    [SerializeField] private float _updateInterval = 0.5f;

    private TMP_Text _text;
    private float _fps;
    
    private void Awake()
    {
        _text = GetComponent<TMP_Text>();
        InvokeRepeating("UpdateFpsText", 0f, _updateInterval);
    }

    private void Update()
    {
        // Unscaled delta ignores Time.timeScale; 0.016 s gives 62.5, which the int cast later
        // shows as 62.
        _fps = 1f / Time.unscaledDeltaTime;
        
        if (_text != null && _text.enabled != SettingsManager.DisplayFps)
        {
            _text.enabled = SettingsManager.DisplayFps;
        }
    }

    private void UpdateFpsText()
    {
        _text.text = ((int)_fps).ToString();
    }
}
