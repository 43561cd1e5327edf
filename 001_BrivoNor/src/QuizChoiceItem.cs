using TranslationSupport;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no members.
/// </summary>
public class QuizChoiceItem : MonoBehaviour
{

}
