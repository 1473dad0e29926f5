/*
 * Bundles the device being edited with the resources and departments offered for selection; either
 * list may be null.
 */
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.MobileDevices;

public class MobileDeviceFormContract
{
	public MobileDeviceAddEditContract Device { get; set; } = null!;
	public List<BaseEntityContract>? Resources { get; set; }
	public List<DepartmentsContract>? Departments { get; set; }
}
