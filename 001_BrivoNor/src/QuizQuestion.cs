/*
 * Serializable data for one quiz question: an id and its text, plus optional fields that name an
 * earlier question whose answer is shown, list fixed answer options, and turn on moodwheel or
 * slider input.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class QuizQuestion
{
    public string QuestionId;
    public string Question;

    [Header("Optional")]
    [Tooltip("Display the previous response from another question.")]
    public string ResponseFromQuestionId;

    [Tooltip("Predefined answer options.")]
    public List<string> Options;

    [Tooltip("Whether to use the moodwheel or not.")]
    public bool UseMoodwheel;
    [Tooltip("Whether to use the slider or not.")]
    public bool UseSlider;
}
