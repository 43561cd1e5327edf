/// <summary>
/// Supported languages, Romanian first with value zero, then English.
/// </summary>
public enum ELanguage
{
    Romanian = 0,
    English = 1,
}
