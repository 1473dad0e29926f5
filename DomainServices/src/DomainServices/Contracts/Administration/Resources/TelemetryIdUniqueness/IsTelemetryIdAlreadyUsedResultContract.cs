/*
 * Result of a telemetry id check: whether the id is in use and, when given, the resource already
 * holding it. The two-argument constructor chains to the one-argument one, so both set the flag
 * and the resource stays null unless passed.
 */
namespace DomainServices.Contracts.Administration.Resources.TelemetryIdUniqueness
{
    public class IsTelemetryIdAlreadyUsedResultContract
    {
        public bool IsTelemetryIdAlreadyUsed { get; set; }
        public ResourceBasicContract? ResourceWithSameTelemetryId { get; set; }

        public IsTelemetryIdAlreadyUsedResultContract(bool isTelemetryIdAlreadyUsed)
        {
            IsTelemetryIdAlreadyUsed = isTelemetryIdAlreadyUsed;
        }

        public IsTelemetryIdAlreadyUsedResultContract(bool isTelemetryIdAlreadyUsed, ResourceBasicContract resoureWithSameTelemetryId)
            : this(isTelemetryIdAlreadyUsed)
        {
            ResourceWithSameTelemetryId = resoureWithSameTelemetryId;
        }
    }
}
