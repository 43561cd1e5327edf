using System.Collections.Generic;
using TranslationSupport;
using UnityEngine;

public class TextTranslator : MonoBehaviour
{
    [SerializeField] private TMPro.TextMeshProUGUI textObject; 
    /// <summary>
    /// Index into translations; Update sets it to TranslationManager's language (the second entry while there is none).
    /// </summary>
    [SerializeField] private int currentLanguage = 1; 
    [SerializeField] private List<string> translations = new List<string>();
    
    void Update()
    {
        if (TranslationManager.Instance != null) currentLanguage = TranslationManager.Instance.LanguageIndex;
        textObject.text = translations[currentLanguage];
    }

}
