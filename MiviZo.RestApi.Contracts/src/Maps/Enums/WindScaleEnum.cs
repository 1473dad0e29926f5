/*
 * Lists five wind speed units numbered 1 to 5; zero matches none.
 */
namespace MiviZo.RestApi.Contracts.Maps.Enums
{
    /// <summary>
    /// Vindstyrka
    /// </summary>
    public enum WindScaleEnum
    {
        KN = 1,
        MS = 2,
        KMH = 3,
        MPH = 4,
        BFT = 5
    }
}
