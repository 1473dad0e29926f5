/*
 * Administration areas numbered 0 to 5, each with a translation key except Editor.
 */
using Common.Attributes;

namespace Common.Enums;

public enum Import1Enum
{
    [TranslationKey("Administration_Dictionaries")]
    Dictionaries = 0,

    [TranslationKey("Administration_Resources")]
    Resources = 1,

    [TranslationKey("Administration_Victims")]
    Victims = 2,

    [TranslationKey("Administration_TacticalMap")]
    TacticalMap = 3,

    [TranslationKey("Administration_Users")]
    UserAdministration = 4,

    /// <summary>
    /// Editor, value 5, has no TranslationKey attribute.
    /// </summary>
    Editor = 5,
}
