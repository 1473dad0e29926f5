/*
 * Tracking availability for a resource: Available (1) or one of four other states.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnumAttribute]
	public enum ResourceTrackingAvailabilityEnum
	{
		Available = 1,
		NotLicensed = 2,
		FeatureDisabled = 3,
		NotConfigured = 4,
		Unreachable = 5
	}
}
