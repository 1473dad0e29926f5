/*
 * Flat display shape for a mobile device, with departments and resources reduced to their names.
 * It has no constructor logic, so callers set each property.
 */
namespace DomainServices.Contracts.Administration.MobileDevices;

public class MobileDeviceContract
{
    public Guid Id { get; set; }

    public string Name { get; set; } = null!;

    public string Udid { get; set; } = null!;

    public string? Imei { get; set; }

    public bool IsActive { get; set; }

    public List<string> DepartmentNames { get; set; } = null!;

    public List<string> ResourceNames { get; set; } = null!;
}
