/*
 * Temperature value with the scale it is given in.
 */
using MiviZo.RestApi.Contracts.Maps.Enums;

namespace MiviZo.RestApi.Contracts.Maps;

public class WeatherTemperatureRestApiContract
{
    public TemperatureScaleEnum Scale { get; set; }

    public double Value { get; set; }
}
