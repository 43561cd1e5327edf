/*
 * Defines an emotion as an editable asset. It holds a name, description, localization key and
 * context sprites, the positive characters that can resolve the emotion and the negative
 * characters that can provoke it. It also holds optional audio repositories and a linked
 * functional emotion. Character lookups go through charactersRepository by enum value. Equality
 * compares only emotionName, so two assets with the same name count as equal.
 */
using NaughtyAttributes;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "New Emotion", menuName = "Emotions/Emotion")]
public class Emotion : ScriptableObject
{
    public enum NegativeCharacter { Necesarus, Catastrofus, Frustratus, Descurajatus }
    public enum PositiveCharacter { Preferatus, Ponderatus, Toleratus, Acceptatus }

    public CharactersRepository charactersRepository;

    public string emotionName = "";
    public string description = "";

    public string NameKey;

    public bool hasSolver;

    [ShowIf(nameof(hasSolver))]
    public List<PositiveCharacter> solvers;

    public bool hasAntagonizer;

    [ShowIf(nameof(hasAntagonizer))]
    public List<NegativeCharacter> antagonizers;

    public List<Sprite> contextSprites = new List<Sprite>();

    public bool hasAudioLines;

    [ShowIf(nameof(hasAudioLines))]
    public CharacterThoughtRepository maleAudioRepository, femaleAudioRepository;

    public bool hasChildAudioLines;

    [ShowIf(nameof(hasChildAudioLines))]
    public CharacterThoughtRepository childAudioRepository;

    public Emotion correspondingFunctionalEmotion;

    public bool IsCharacterValidSolver(PositiveCharacter character)
    {
        return solvers.Contains(character);
    }

    public bool IsCharacterValidAntagonizer(NegativeCharacter character)
    {
        return antagonizers.Contains(character);
    }

    public NegativeVideoCharacter GetRandomAntagonist()
    {
        // Integer Random.Range excludes the upper bound, so the index runs from 0 to Count-1; an
        // empty list makes the indexing throw.
        NegativeCharacter randomAntagonizerType = antagonizers[Random.Range(0, antagonizers.Count)];
        return charactersRepository.GetNegativeVideoCharacter(randomAntagonizerType);
    }

    public NegativeVideoCharacter GetAntagonist(NegativeCharacter antagonizer)
    {
        return charactersRepository.GetNegativeVideoCharacter(antagonizer);
    }

    public PositiveVideoCharacter GetSolver(PositiveCharacter solver)
    {
        return charactersRepository.GetPositiveVideoCharacter(solver);
    }

    public void SetFileNameAndEmotionName(string emotionName)
    {
        // Sets both the Unity asset name and the emotionName used by Equals and by name lookups.
        this.name = emotionName;
        this.emotionName = emotionName;
    }

    public bool HasContextSprites()
    {
        return contextSprites.Count >= 1;
    }

    public Sprite GetRandomContextSprite()
    {
        return contextSprites[Random.Range(0, contextSprites.Count)];
    }

    public override bool Equals(object other)
    {
        // The exact type must match, so an instance of a subclass never equals an Emotion here.
        if (other.GetType() != typeof(Emotion))
        {
            return false;
        }

        return ((Emotion)other).emotionName == this.emotionName;
    }

    public override string ToString()
    {
        string str = "Emotion Name: " + emotionName + "\n";

        str += "Positive Characters:\n";
        // Items are separated by commas with no trailing comma, e.g. "Preferatus, Toleratus".
        for (int i = 0; i < solvers.Count; i++)
        {
            str += solvers[i].ToString();
            if (i != solvers.Count - 1)
            {
                str += ", ";
            }
        }

        str += "\nNegative Characters:\n";
        for (int i = 0; i < antagonizers.Count; i++)
        {
            str += antagonizers[i].ToString();
            if (i != antagonizers.Count - 1)
            {
                str += ", ";
            }
        }

        return str;
    }
}
