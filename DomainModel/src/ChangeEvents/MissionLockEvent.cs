/*
 * Change event carrying a list of mission identifiers for a lock notice.
 */
namespace DomainModel.ChangeEvents
{
	public class MissionLockEvent : ChangeEventBase
	{
		public List<Guid> MissionIds { get; set; }
	}
}
