using UnityEngine;

/// <summary>
/// Empty on purpose: only the type matters, because QuizElement picks the mood wheel UI by exact
/// type.
/// </summary>
[CreateAssetMenu(fileName = "MoodwheelQuizQuestion", menuName = "Quiz/MoodwheelQuizQuestion", order = 1)]
public class MoodwheelQuizQuestion : BaseQuizQuestion
{
    // Workaround for AddressableAssets not handling custom namespaces
    // nor generic types https://issuetracker.unity3d.com/issues/arraytypemismatchexception-typemismatchexception-is-thrown-when-custom-types-are-used-as-binding-object-for-remote-content-in-monobehavior
}
