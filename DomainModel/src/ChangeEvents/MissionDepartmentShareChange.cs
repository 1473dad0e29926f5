/*
 * Single share-status change for a department station or organogram area, used as an entry in
 * MissionShareChangeEvent.Changes.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainModel.ChangeEvents
{
	public class MissionDepartmentShareChange
	{
		public EnumImageContract<MissionShareStatusEnum> Status { get; set; }
		public Guid? DepartmentStationId { get; set; }
		public Guid? OrganogramAreaId { get; set; }
	}
}
