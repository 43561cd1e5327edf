/*
 * Asset that holds a list of CharacterThought assets and picks from it in three ways: uniformly at
 * random, at random among those with a given antagonizer, or by pairing asset names.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Character Thought Repository", menuName = "Character Thoughts/Thought Repository")]
public class CharacterThoughtRepository : ScriptableObject
{
    [SerializeField] private List<CharacterThought> thoughts = new List<CharacterThought>();

    public List<CharacterThought> Get()
    {
        return thoughts;
    }
    
    /// <summary>
    /// Stores the caller's list itself, so later changes to that list show up here.
    /// </summary>
    public void Replace(List<CharacterThought> thoughts)
    {
        this.thoughts = thoughts;
    }
    
    public CharacterThought GetRandomThoughtWithAntagonizer(Emotion.NegativeCharacter antagonizer)
    {
        var thoughtsWithAntagonizer = new List<CharacterThought>();
        
        foreach (var thought in thoughts)
        {
            if (thought.antagonizer == antagonizer)
            {
                thoughtsWithAntagonizer.Add(thought);
            }
        }

        // Integer Random.Range excludes its upper bound, so 3 matches give an index from 0 to 2;
        // with no match the range is 0 to 0, and indexing the empty list throws.
        int index = Random.Range(0, thoughtsWithAntagonizer.Count);
        var randomThought = thoughtsWithAntagonizer[index];
        return randomThought;
    }

    public CharacterThought GetRandomThought()
    {
        return thoughts[Random.Range(0, thoughts.Count)];
    }

    public CharacterThought GetCorrespondingFunctionalThought(CharacterThought thought)
    {
        // Pairs thoughts by asset name: a thought named a.pre.b maps to a.post.b. Returns null
        // when no asset has that name.
        var functionalThoughtName = thought.name.Replace(".pre.", ".post.");
        
        foreach (var functionalThought in thoughts)
        {
            if (functionalThought.name == functionalThoughtName)
            {
                return functionalThought;
            }
        }

        return null;
    }
}
