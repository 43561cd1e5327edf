/*
 * Asset, created from the Scenes menu, that pairs one game mode with its list of per-level data.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "GameModeLevels", menuName = "Scenes/Game Mode Levels")]
public class GameModeLevels : ScriptableObject
{
    public EGameMode GameMode;
    public List<LevelData> PerLevelData;
}
