/*
 * Wind reading with a direction, a speed and a scale.
 */
using MiviZo.RestApi.Contracts.Maps.Enums;

namespace MiviZo.RestApi.Contracts.Maps;

public class WeatherWindRestApiContract
{
    public WindDirectionEnum Direction { get; set; }

    public double Speed { get; set; }

    public WindScaleEnum Scale { get; set; }
}
