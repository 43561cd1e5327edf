/*
 * Holds score limits per level and sublevel and answers lookups on them; the first instance found
 * is cached as Instance. Inside this class, LevelData means the nested record, not the level asset
 * of the same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelsScoreManager : MonoBehaviour
{
    public static LevelsScoreManager Instance
    {
        get
        {
            if (_instance == null)
            {
                return _instance = FindAnyObjectByType<LevelsScoreManager>();
            }

            return _instance;
        }
    }
    private static LevelsScoreManager _instance;

    [Header("References")]
    [SerializeField] private LevelData[] _levelsData;


    public List<LevelData> GetLevelsData(ELevelCode level = ELevelCode.None,
        ESubLevelCode sublevel = ESubLevelCode.None)
    {
        // Level None returns a new list of every entry, Trial included.
        if (level == ELevelCode.None)
            return _levelsData.ToList();

        List<LevelData> levelsData = new List<LevelData>();

        foreach (var lData in _levelsData)
        {
            var currentLevel = lData.LevelCode;
            var currentSublevel = lData.SubLevelCode;

            if (currentLevel == level)
            {
                // Sublevel None matches every sublevel of the level except Trial, which is listed
                // only when Trial is asked for by name; asking for SubLevel1 returns only its
                // exact matches.
                if (currentSublevel == sublevel || sublevel == ESubLevelCode.None)
                {
                    if (currentSublevel == ESubLevelCode.Trial && sublevel != ESubLevelCode.Trial)
                    {
                        continue;
                    }
                    
                    levelsData.Add(lData);
                }
            }
        }

        return levelsData;
    }
    
    public LevelData GetLevelData(ELevelCode level, ESubLevelCode sublevel)
    {
        foreach (var lData in _levelsData)
        {
            var currentLevel = lData.LevelCode;
            var currentSublevel = lData.SubLevelCode;

            // Returns the first entry that matches both codes exactly, Trial included, or null.
            if (currentLevel == level && currentSublevel == sublevel)
            {
                return lData;
            }
        }

        return null;
    }

    [Serializable]
    public class LevelData
    {
        public ELevelCode LevelCode;
        public ESubLevelCode SubLevelCode;
        public float MaxScore;
        public float RecommendedScore;
    }
}
