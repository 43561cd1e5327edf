/*
 * Question asset with predefined options; QuizElement draws Options with OptionKeys and checks the
 * checked count against MinimumSelectedOptions.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "OptionsQuizQuestion", menuName = "Quiz/OptionsQuizQuestion", order = 1)]
public class OptionsQuizQuestion : BaseQuizQuestion
{
    // Workaround for AddressableAssets not handling custom namespaces
    // nor generic types https://issuetracker.unity3d.com/issues/arraytypemismatchexception-typemismatchexception-is-thrown-when-custom-types-are-used-as-binding-object-for-remote-content-in-monobehavior

    [Tooltip("Predefined answer options.")] public List<string> Options;

    /// <summary>
    /// With the default -1, any non-negative checked count, zero included, passes QuizElement's
    /// check.
    /// </summary>
    public int MinimumSelectedOptions = -1;

    public List<string> OptionKeys = new List<string>();
}
