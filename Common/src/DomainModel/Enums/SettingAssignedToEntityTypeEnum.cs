/*
 * Codes 1 to 3 for the kinds of entity a setting is assigned to.
 */
using Common.Attributes;

namespace DomainModel.Enums
{
	[GenerateClientEnum]
	public enum SettingAssignedToEntityTypeEnum
	{
		User = 1,

		Department = 2,

		Site = 3
	}
}
