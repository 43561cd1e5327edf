/*
 * Asset holding one intro name, created from the Scenes/Arguments/Intro asset menu.
 */
using UnityEngine;

[LevelArgument]
[CreateAssetMenu(fileName = "Intro Arguments", menuName = "Scenes/Arguments/Intro")]
public class IntroArguments : ScriptableObject
{
    [SerializeField] private string _introName;
    
    public string IntroName => _introName;
}
