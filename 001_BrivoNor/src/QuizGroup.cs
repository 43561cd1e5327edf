/*
 * Scene argument asset listing the question bundles that a QuizLoader runs in order.
 */
using System;
using UnityEngine;

[LevelArgument, CreateAssetMenu(fileName = "Quiz Group", menuName = "Scenes/Arguments/Quiz Group")]
public class QuizGroup : ScriptableObject
{
    public QuizQuestionsBundle[] QuizQuestionsBundles = Array.Empty<QuizQuestionsBundle>();
}
