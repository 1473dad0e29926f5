/*
 * Shared helpers for the pitch, roll and yaw handlers: they read a named telemetry row as a
 * double, compare two readings, and fold an angle into a single turn.
 */
using MiviZo.RestApi.Contracts.Resource;
using System;
using System.Globalization;
using System.Linq;

namespace DomainServices.Services.Telemetry.TelemetryDataExtension;

public abstract class TelemetryDataDroneOrientation
{
    protected const double MAX_ANGLE = 180.0;

    protected double? GetValue(string propName, TelemetryDataRowRestApiContract[]? telemetryDataValues)
    {
        if (telemetryDataValues == null)
            return null;

        // The first row whose name matches, ignoring case, wins, and any later duplicates are
        // ignored.
        var telemetryValue = telemetryDataValues.FirstOrDefault(x => x.Name.Equals(propName, StringComparison.OrdinalIgnoreCase));
        if (telemetryValue == null)
            return null;

        // Invariant culture reads "1.5" the same way on every server; text that does not parse is
        // treated as missing (null).
        return double.TryParse(telemetryValue.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : null;
    }

    protected bool HasValueChanged(double? a, double? b)
    {
        // This is a lifted comparison: null against null is no change, but null against a number
        // is a change.
        return a != b;
    }

    /// <summary>
    /// Folds into -180..180 by whole turns: 190 gives -170, -190 gives 170, and null stays null.
    /// </summary>
    protected double? GetAngleValue(double? current) =>
        current - 2 * MAX_ANGLE * Math.Round((current ?? 0) / (2 * MAX_ANGLE));
}
