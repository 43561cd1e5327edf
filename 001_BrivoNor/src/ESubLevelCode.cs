/// <summary>
/// Sublevel identifiers; LevelSelector resets to None and queries Trial progress.
/// </summary>
public enum ESubLevelCode
{
    None = 0,
    Trial = 1,
    Intro = 2,
    SubLevel1 = 3,
    SubLevel2 = 4,
    SubLevel3 = 5,
}
