/// <summary>
/// Game modes; LevelSelector treats Trial specially when drawing levels.
/// </summary>
public enum EGameMode
{
    Trial = 0,
    FullGame = 1,
    FullGameWithOptimista = 2,
    Development = 3,
    Normal = 4,
    Study = 5,
    Control = 6,
}
