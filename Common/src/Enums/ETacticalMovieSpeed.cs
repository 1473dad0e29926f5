/*
 * Playback speed options for a tactical movie, each with a translation key and generated for the
 * client.
 */
using Common.Attributes;

namespace Enums;

[GenerateClientEnum]
public enum ETacticalMovieSpeed
{
    [TranslationKey("TacticalMovieSpeed_Normal")]
    Normal = 1,
    [TranslationKey("TacticalMovieSpeed_Fast")]
    Fast = 2,
    [TranslationKey("TacticalMovieSpeed_SuperSpeed")]
    SuperSpeed = 4,
    [TranslationKey("TacticalMovieSpeed_SuperDuperSpeed")]
    SuperDuperSpeed = 8,
    /// <summary>
    /// Normal through SuperDuperSpeed double from 1 to 8, while Steps takes 9 and so falls outside
    /// that doubling.
    /// </summary>
    [TranslationKey("TacticalMovieSpeed_Steps")]
    Steps = 9,
}
