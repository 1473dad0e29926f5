/*
 * Weather snapshot that combines optional fall, pressure, temperature and wind parts with a sky
 * type.
 */
using MiviZo.RestApi.Contracts.Maps.Enums;

namespace MiviZo.RestApi.Contracts.Maps;

public class WeatherInfoRestApiContract
{
    public WeatherFallRestApiContract? Fall { get; set; }

    public WeatherPressureRestApiContract? Pressure { get; set; }

    public SkyTypeEnum Sky { get; set; }

    public WeatherTemperatureRestApiContract? Temperature { get; set; }

    /// <summary>
    /// Updated is a plain integer, and its unit is not stated here.
    /// </summary>
    public int Updated { get; set; }

    public WeatherWindRestApiContract? Wind { get; set; }
}
