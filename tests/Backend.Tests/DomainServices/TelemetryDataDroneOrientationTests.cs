using System.Globalization;
using DomainModel.Entitites;
using DomainServices.Services.Telemetry.TelemetryDataExtension;
using MiviZo.RestApi.Contracts.Resource;

namespace Backend.Tests.DomainServicesRules;

public class TelemetryDataDroneOrientationTests
{
    [Fact]
    public void Pitch_with_a_decimal_point_parses_the_same_under_a_decimal_comma_culture()
    {
        var previous = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var value = new TelemetryDataPitch().GetValue([new TelemetryDataRowRestApiContract { Name = "Pitch", Value = "12.5" }]);

            Assert.Equal(12.5, value);
        }
        finally
        {
            CultureInfo.CurrentCulture = previous;
        }
    }

    [Fact]
    public async Task Yaw_beyond_180_degrees_is_stored_as_the_equivalent_negative_angle()
    {
        var telemetryData = new ResourceTelemetryData();

        await new TelemetryDataYaw().SetResourceTelemetryDataValue(telemetryData, null,
            [new TelemetryDataRowRestApiContract { Name = "Yaw", Value = "190" }]);

        Assert.Equal(-170, telemetryData.Yaw);
    }
}
