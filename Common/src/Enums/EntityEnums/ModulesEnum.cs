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
    /// <summary>
    /// 13 and 15 to 17 are the simulation modules, numbered as in SimulationModulesEnum so a
    /// simulation module converts to its module by a plain cast.
    /// </summary>
    Simulation = 13,
    Cockpit = 14,
    SimulationTemplate = 15,
    Timeline = 16,
    WeatherTimeline = 17,
    Checklist = 18,
    Logistic = 19,
    ResourceView = 20,
    StationView = 21,
    StationCockpit = 22,
    LandmarkObject = 23,
}
