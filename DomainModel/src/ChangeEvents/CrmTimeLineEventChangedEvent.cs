/*
 * Change event carrying only the identifier of the affected mission.
 */
using Common.Enums.EntityEnums;

namespace DomainModel.ChangeEvents
{
	public class CrmTimeLineEventChangedEvent : ChangeEventBase
	{
		public Guid MissionId { get; set; }
	}
}
