/*
 * A role to preselect in the forward form, with an optional department station.
 */
namespace DomainServices.Contracts.Messages
{
	public class ForwardMessagePreselectedRoleReceiverContract
	{
		public Guid RoleId { get; set; }
		public Guid? DepartmentStationId { get; set; }
	}
}
