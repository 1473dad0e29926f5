/*
 * Areas a permission right belongs to, read through PermissionAttribute.RightType; values are
 * explicit from 1 to 27 with no gaps.
 */
namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// The default value 0 names no member.
    /// </summary>
    public enum PermissionRightsTypeEnum
    {
        Mission = 1,
        Victims = 2,
        TacticalMap = 3,
        Site = 4,
        DocumentArchive = 5,
        CRM = 6,
        Messages = 7,
        Organogram = 8,
        Overview = 9,
        Els = 10,
        MissionTemplates = 11,
        Simulation = 12,
        LandmarkObjectOverview = 13,
        LandmarkObjectBasicData = 14,
        LandmarkObjectContacts = 15,
        LandmarkObjectFireDepartment = 16,
        LandmarkObjectPreventiveFp = 17,
        LandmarkObjectRescue = 18,
        LandmarkObjectHazards = 19,
        LandmarkObjectDocuments = 20,
        OrganogramTemplate = 21,
        Cockpit = 22,
        MessagesAllowedRecipients = 23,
        OverviewFilter = 24,
        StationCockpit = 25,
        LogisticsRequest = 26,
        Checklist = 27
    }
}
