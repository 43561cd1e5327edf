/*
 * Abstract ScriptableObject base for quiz question assets: an id, question text, a localization
 * key and an optional linked question id.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "QuizQuestion", menuName = "Quiz/QuizQuestion", order = 1)]
public abstract class BaseQuizQuestion : ScriptableObject
{
    public string QuestionId;
    public string Question;
    public string QuestionKey;

    [Header("Optional")]
    [Tooltip("Display the previous response from another question.")]
    public string ResponseFromQuestionId = null;
}
