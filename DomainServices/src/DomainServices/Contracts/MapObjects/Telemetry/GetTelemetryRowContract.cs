/*
 * One telemetry row, with every field, including Value, kept as text.
 */
namespace DomainServices.Contracts.MapObjects.Telemetry;

public class GetTelemetryRowContract
{
    public string Name { get; set; }
    public string DataType { get; set; }
    public string Value { get; set; }
}
