
/*
 * Batches message change entries under a cache key taken from the UTC ticks at construction.
 */
namespace DomainModel.ChangeEvents
{
	public class MissionMessageChangeEvent : ChangeEventBase
	{
		public List<IMissionMessageChangeInfoEvent> Messages { get; set; }
		public long CacheInvalidationKey { get; set; } = DateTime.UtcNow.Ticks;
	}
}
