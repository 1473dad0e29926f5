/*
 * Holds mobile device add/edit input, including linked department and resource ids. Its uniqueness
 * key is Udid, not Name.
 */
using Common.Abstrations.Interfaces.Administration.Common;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Contracts.Administration.MobileDevices;

public class MobileDeviceAddEditContract : IFormInputContract
{
    public Guid? Id { get; set; }

    public string Name { get; set; } = null!;

    public string Udid { get; set; } = null!;

    public string? Imei { get; set; }

    public bool IsActive { get; set; }
    public DateTime? SyncTimeStamp { get; set; }
    public List<Guid>? DepartmentIds { get; set; }
    public List<Guid>? ResourceIds { get; set; }

    public string? ExternalId { get; set; }

    /// <summary>
    /// A device with no Id yet (a new one) reports Guid.Empty, paired with its Udid as the single
    /// value to check.
    /// </summary>
    public UniqueValueContract GetUniqueValueContract() =>
        new(Id ?? Guid.Empty, new List<string?>() { Udid });

}
