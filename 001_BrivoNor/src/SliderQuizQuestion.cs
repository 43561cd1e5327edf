/*
 * Scale question asset: Interval gives the minimum (x) and maximum (y), and a non-empty
 * CustomValueLabelKeys turns QuizElement's slider into one toggle per whole value.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SliderQuizQuestion", menuName = "Quiz/SliderQuizQuestion", order = 1)]
public class SliderQuizQuestion : BaseQuizQuestion
{
    public Vector2 Interval;
    public string LabelLeft;
    public string LabelRight;
    public string LabelLeftKey;
    public string LabelRightKey;
    public bool UseWholeNumbers = false;
    public SerializableDictionary<float, string> CustomValueLabelKeys = new SerializableDictionary<float, string>();
    [Header("Optional")]
    public SerializableDictionary<float, string> CustomValueLabels;
}
