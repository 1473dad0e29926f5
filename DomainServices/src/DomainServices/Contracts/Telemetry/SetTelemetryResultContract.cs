/*
 * Reports a ProcessableTelemetryDataKey and whether its value changed. With private setters, only
 * this class can assign them, and the constructor is what assigns them.
 */
using Common.Enums;

namespace DomainServices.Contracts.Telemetry
{
    public class SetTelemetryResultContract
    {
        public ProcessableTelemetryDataKey TelemetryDataKey { get; private set; }
        public bool HasChanged { get; private set; }

        public SetTelemetryResultContract(ProcessableTelemetryDataKey telemetryDataKey, bool hasChanged)
        {
            TelemetryDataKey = telemetryDataKey;
            HasChanged = hasChanged;
        }
    }
}
