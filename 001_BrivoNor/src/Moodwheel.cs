/*
 * Builds a ring of emotion buttons from the emotions list and shows an intensity for each emotion
 * as text on its button. SpawnButtons must run first, because it fills the map from each spawned
 * button to its emotion, and ButtonClicked, IntensityModified and GetEmotionsString all look up
 * that map. Clicking a button makes it the current one in a static field shared by every wheel,
 * and IntensityModified writes the new value onto that button.
 */
using System;
using System.Collections.Generic;
using NaughtyAttributes;
using TMPro;
using TranslationSupport;
using UnityEngine;
using UnityEngine.UI;

public class Moodwheel : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI intensityText;
    [SerializeField] private List<MoodwheelEmotion> emotions = new();
    [SerializeField] private GameObject emotionButtonPrefab;
    [SerializeField] private float radius = 200f;
    [SerializeField] private Transform buttonsHolder;

    public static GameObject currentEditingEmotionButton;

    [Button] // Debug
    public void SpawnButtons()
    {
        // Cleanup from potential last action
        buttonsHolder.Clear();
        _buttonEmotions.Clear();
        currentEditingEmotionButton = null;
        intensityText.SetUnlocalized("");
        
        // Spawn object & assign emotions
        var emotionCount = emotions.Count;
        // Buttons go clockwise from the top, since x uses sine and y uses cosine; with 4 emotions
        // the step is 90° and button 1 sits at (radius, 0).
        var angleStep = 360f / emotionCount;

        for (var i = 0; i < emotionCount; i++)
        {
            var x = (float)Math.Sin(Mathf.Deg2Rad * angleStep * i) * radius;
            var y = (float)Math.Cos(Mathf.Deg2Rad * angleStep * i) * radius;

            var button = Instantiate(emotionButtonPrefab, buttonsHolder);
            var moodwheelButton = button.GetComponent<MoodwheelEmotionButton>();
            moodwheelButton.Initialize(this);

            button.transform.localPosition = new Vector3(x, y, 0);
            button.transform.rotation = Quaternion.Euler(0, 0, 90 - angleStep * i);

            // When is the text upside-down
            var upsideDown = angleStep * i is > 0 and < 180; // 0 to 180 deg (down)
            
            _buttonEmotions[button] = emotions[i];
            
            // The prefab must have a label text at child 0 with another text under it, and the
            // intensity text at child 1; the intensity starts at "0".
            moodwheelButton.transform.GetChild(0).GetChild(0).GetComponent<TMP_Text>().SetLocalized(emotions[i].key);
            moodwheelButton.transform.GetChild(0).GetComponent<TMP_Text>().SetLocalized(emotions[i].key);
            moodwheelButton.transform.GetChild(0).GetComponent<TMP_Text>().transform.localRotation = Quaternion.Euler(0, 0, upsideDown ? 0 : 180);
            moodwheelButton.transform.GetChild(1).GetComponent<TMP_Text>().text = "0";
            moodwheelButton.transform.GetChild(1).GetComponent<TMP_Text>().transform.localRotation = Quaternion.Euler(0, 0, upsideDown ? 0 : 180);
            moodwheelButton.GetComponentInChildren<Image>().color = emotions[i].color;
        }
    }

    private readonly Dictionary<GameObject, MoodwheelEmotion> _buttonEmotions = new();

    [Serializable]
    public struct MoodwheelEmotion
    {
        public string emotion;
        public string key;
        public Color color;
    }

    public void ButtonClicked(GameObject button)
    {
        currentEditingEmotionButton = button;
        intensityText.SetLocalized("moodwheel.intensity", new LocalizedMessage(_buttonEmotions[button].key), button.transform.GetChild(1).GetComponent<TMP_Text>().text);
    }

    [Button]
    private void TestString()
    {
        Debug.Log(GetEmotionsString());
    }

    public string GetEmotionsString()
    {
        var str = "";
        // Every child of buttonsHolder must be a spawned button, since each one is looked up in
        // the map.
        for (int i = 0; i < buttonsHolder.childCount; i++)
        {
            var emotion = _buttonEmotions[buttonsHolder.GetChild(i).gameObject].emotion;
            var intensity = buttonsHolder.GetChild(i).GetChild(1).GetComponent<TMP_Text>().text;

            if (intensity == "0") continue;

            str += emotion + ": " + intensity + " ; ";
        }

        if (str.Length > 0)
        {
            // Buttons at intensity "0" are skipped; each entry ends in " ; " and only the last
            // character is cut, so two entries read "A: 3 ; B: 2 ;".
            str = str.Substring(0, str.Length - 1);
        }
        
        return str;
    }

    public void IntensityModified(int newIntensity)
    {
        // Does nothing until a button has been clicked, or when that button has been destroyed.
        if (currentEditingEmotionButton)
        {
            currentEditingEmotionButton.transform.GetChild(1).GetComponent<TMP_Text>().text = newIntensity.ToString();
            intensityText.SetLocalized("moodwheel.intensity", new LocalizedMessage(_buttonEmotions[currentEditingEmotionButton].key), newIntensity);
        }
    }
}
