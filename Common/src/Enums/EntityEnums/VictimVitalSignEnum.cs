/*
 * Vital sign assessment codes: Unknown 1, Ok 2, Bad 3; 0 is undefined.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum VictimVitalSignEnum
	{
		Unknown = 1,

		Ok = 2,

		Bad = 3,
	}
}
