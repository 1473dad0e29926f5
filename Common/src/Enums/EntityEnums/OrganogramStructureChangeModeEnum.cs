namespace Common.Enums.EntityEnums;

/// <summary>
/// The kind of organogram structure change a structure change message reports.
/// </summary>
public enum OrganogramStructureChangeModeEnum
{
    Sector = 1,
    Subsector = 2,
    Subitem = 3,
    DeleteSector = 4,
    DeleteSubsector = 5,
    DeleteSubitem = 6,
    Merge = 7,
    MergeAsSubsector = 8,
    MergeAsSubstaging = 9,
}
