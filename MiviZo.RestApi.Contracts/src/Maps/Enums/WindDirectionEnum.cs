/*
 * Lists sixteen compass directions, with None at -1.
 */
namespace MiviZo.RestApi.Contracts.Maps.Enums
{
    /// <summary>
    /// Vindriktning
    /// </summary>
    public enum WindDirectionEnum
    {
        None = -1,
        /// <summary>
        /// The values go clockwise from S at 1, so N is 9 and E is 13; zero matches no member.
        /// </summary>
        S = 1,
        SSW = 2,
        SW = 3,
        WSW = 4,
        W = 5,
        WNW = 6,
        NW = 7,
        NNW = 8,
        N = 9,
        NNE = 10,
        NE = 11,
        ENE = 12,
        E = 13,
        ESE = 14,
        SE = 15,
        SSE = 16
    }
}
