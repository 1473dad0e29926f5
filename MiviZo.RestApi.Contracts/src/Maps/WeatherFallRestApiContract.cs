/*
 * Fall reading given as a type, a numeric value and a unit of measure.
 */
using MiviZo.RestApi.Contracts.Maps.Enums;

namespace MiviZo.RestApi.Contracts.Maps;

public class WeatherFallRestApiContract
{
    public FallMeasurementEnum Measure { get; set; }

    public FallTypeEnum Type { get; set; }

    public double Value { get; set; }
}
