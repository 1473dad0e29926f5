/*
 * Lists two temperature units, C and F; zero matches neither.
 */
namespace MiviZo.RestApi.Contracts.Maps.Enums
{
    /// <summary>
    /// Temperaturenhet
    /// </summary>
    public enum TemperatureScaleEnum
    {
        C = 1 , 
        F = 2
    }
}
