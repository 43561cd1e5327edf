/*
 * Pairs a scene tag with a list of asset arguments; GetArgument returns the first argument of type
 * T or a subclass, or null when there is none or the list is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelScene
{
    public SceneTag SceneTag;
    public List<ScriptableObject> Arguments = new List<ScriptableObject>();

    public LevelScene() { }
    public LevelScene(SceneTag sceneTag)
    {
        SceneTag = sceneTag;
    }

    public T GetArgument<T>() where T : ScriptableObject
    {
        if (Arguments != null)
            foreach (var argument in Arguments)
                if (argument is T extractedArgument)
                    return extractedArgument;
        
        return null;
    }
}
