/*
 * Two synchronization queue kinds, personal and initial, numbered 1 and 2.
 */
namespace Common.Enums.EntityEnums
{
	public enum SynchronizationQueueType
	{
		Personal = 1,
		Initial = 2
	}
}
