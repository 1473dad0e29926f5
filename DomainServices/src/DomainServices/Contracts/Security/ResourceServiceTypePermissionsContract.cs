/*
 * Rights for one resource service type: read, write, print and delete, plus viewing its stream and
 * telemetry.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Security;

public class ResourceServiceTypePermissionsContract
{
    public ResourceServicesEnum ResourceService { get; set; }

    public bool CanRead { get; set; }

    public bool CanWrite { get; set; }

    public bool CanPrint { get; set; }

    public bool CanDelete { get; set; }

    public bool CanViewStream { get; set; }

    public bool CanViewTelemetry { get; set; }
}
