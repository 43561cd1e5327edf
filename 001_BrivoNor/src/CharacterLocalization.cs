/*
 * Maps each negative and positive character value to the translation key of its title-case name,
 * with one shared fallback key for any value not listed.
 */
using static Emotion;
using TranslationSupport;

/// <summary>
/// Maps characters to their translation keys.
/// </summary>
public static class CharacterLocalization
{
    public static string Key(NegativeCharacter character)
    {
        switch (character)
        {
            case NegativeCharacter.Necesarus:
                return "necessitizer_title_case";
            case NegativeCharacter.Catastrofus:
                return "awfulizer_title_case";
            case NegativeCharacter.Frustratus:
                return "frustralizer_title_case";
            case NegativeCharacter.Descurajatus:
                return "discourager_title_case";
            // Any value outside the four cases, such as an unlisted int cast to the enum, gets the
            // shared unknown key.
            default:
                return "characters.unknown";
        }
    }

    public static string Key(PositiveCharacter character)
    {
        switch (character)
        {
            case PositiveCharacter.Preferatus:
                return "preferilizer_title_case";
            case PositiveCharacter.Ponderatus:
                return "ponderancer_title_case";
            case PositiveCharacter.Toleratus:
                return "toleraser_title_case";
            case PositiveCharacter.Acceptatus:
                return "acceptableizer_title_case";
            default:
                // Same fallback key as for negative characters.
                return "characters.unknown";
        }
    }
}
