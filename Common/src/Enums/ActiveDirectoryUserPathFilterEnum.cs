/*
 * Declares three Active Directory user path filter choices numbered from 1, so a default zero
 * value matches no named member.
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
#pragma warning disable SA1649 // File name should match first type name
#pragma warning disable SA1602 // Enumeration items should be documented
public enum ActiveDirectoryUserPathFilterEnum
{
	/// <summary>
	/// Explicit values keep each member's number fixed even if members are reordered.
	/// </summary>
	UsersInPath = 1,
	UsersFromGroupInPath = 2,
	ContainsGroup = 3,
}
#pragma warning restore SA1602 // Enumeration items should be documented
#pragma warning restore SA1649 // File name should match first type name
