namespace Common.Enums.EntityEnums;

/// <summary>
/// The application modules a user's permissions are reported for.
/// </summary>
public enum ModulesEnum
{
    Missions = 1,
    Els = 2,
    MissionTemplates = 3,
    DocumentArchive = 4,
    Messages = 5,
    Overview = 6,
    Crm = 7,
    Organogram = 8,
    OrganogramTemplate = 9,
    ResourceManagement = 10,
    Victims = 11,
    Map = 12,
    Cockpit = 13,
    Checklist = 14,
    Logistic = 15,
    ResourceView = 16,
    StationView = 17,
    StationCockpit = 18,
    LandmarkObject = 19,
}
