using UnityEngine;

[CreateAssetMenu(fileName = "OpenEndedQuizQuestion", menuName = "Quiz/OpenEndedQuizQuestion", order = 1)]
public class OpenEndedQuizQuestion : BaseQuizQuestion
{
    // Workaround for AddressableAssets not handling custom namespaces
    // nor generic types https://issuetracker.unity3d.com/issues/arraytypemismatchexception-typemismatchexception-is-thrown-when-custom-types-are-used-as-binding-object-for-remote-content-in-monobehavior

    public int CharactersLimit = -1; // -1 for unlimited characters
}
