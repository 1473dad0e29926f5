namespace Common.Enums.EntityEnums;

/// <summary>
/// What a predefined organogram abbreviation may be used for; a combination of flags stored as a
/// number on OrganogramAbbreviation (the seed sectors carry 2).
/// </summary>
[Flags]
public enum OrganogramAbbreviationTypeEnum
{
    Leader = 1,
    Sector = 2,
    Staging = 4,
}
