/*
 * Pressure value with the unit it is measured in.
 */
using MiviZo.RestApi.Contracts.Maps.Enums;

namespace MiviZo.RestApi.Contracts.Maps;

public class WeatherPressureRestApiContract
{
    public PressureMeasurementEnum Measure { get; set; }

    public double Value { get; set; }
}
