/*
 * Ties a video clip to an emotion and to the character who performs it, identified by a type and
 * an id. SetCharacterType maps the letters b, f, c and g, in any case, to Male, Female, Child and
 * Group; any other string leaves the type unchanged. SameCharacter needs both the type and the id
 * to match.
 */
using UnityEngine;
using UnityEngine.Video;

[CreateAssetMenu(menuName = "Emotions/EmotionClip")]
public class EmotionClip : ScriptableObject
{
    public enum CharacterType
    {
        Male, Female, Child, Group
    }

    public Emotion emotion;
    public VideoClip clip;

    public CharacterType characterType;
    public string characterId;

    public void SetEmotionAndClip(Emotion emotion, VideoClip clip)
    {
        this.emotion = emotion;
        this.clip = clip;
    }

    public void SetCharacterType(string characterTypeChar)
    {
        characterTypeChar = characterTypeChar.ToLower();
        switch (characterTypeChar)
        {
            case "b":
                characterType = CharacterType.Male;
                break;
            case "f":
                characterType = CharacterType.Female;
                break;
            case "c":
                characterType = CharacterType.Child;
                break;
            case "g":
                characterType = CharacterType.Group;
                break;
        }
    }

    public void SetCharacterId(string characterId)
    {
        this.characterId = characterId;
    }

    public bool SameCharacter(EmotionClip other)
    {
        return characterType == other.characterType && characterId == other.characterId;
    }
}
