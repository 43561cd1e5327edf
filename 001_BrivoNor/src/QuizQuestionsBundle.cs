/*
 * ScriptableObject asset that holds an ordered array of questions plus heading text; QuizManager
 * checks whether Heading is empty but shows HeadingKey.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "QuizQuestionsBundle", menuName = "Quiz/QuizQuestionsBundle", order = 1)]
public class QuizQuestionsBundle : ScriptableObject
{
    [SerializeField] private BaseQuizQuestion[] _questionss;
    [TextArea(10, 20)]
    [SerializeField] private string _heading;

    public string HeadingKey;

    public BaseQuizQuestion[] Questions => _questionss;
    public string Heading => _heading;
}
