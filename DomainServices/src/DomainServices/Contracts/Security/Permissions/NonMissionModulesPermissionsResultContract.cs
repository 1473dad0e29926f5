/*
 * Bundles permissions for modules outside a mission: missions, document archive, Els, templates,
 * simulations, landmark object sections, and resource and station views. The eight landmark object
 * sections each get the plain ModulePermissionsContract. Missions, Els and mission templates use
 * subclasses with extra rights. Both simulation entries use the simulation type, which does not
 * derive from ModulePermissionsContract.
 */
using Contracts.Security.Permissions;

namespace DomainServices.Contracts.Security.Permissions;

public class NonMissionModulesPermissionsResultContract
{
    public MissionModulePermissionsContract Missions { get; set; }

    public ModulePermissionsContract DocumentArchive { get; set; }

    public ElsModulePermissionsContract Els { get; set; }

    public MissionTemplatesPermissionsContract MissionTemplates { get; set; }

    public SimulationModulePermissionsContract Simulation { get; set; }

    public SimulationModulePermissionsContract SimulationTemplate { get; set; }

    public ModulePermissionsContract LandmarkObjectOverview { get; set; }

    public ModulePermissionsContract LandmarkObjectBasicData { get; set; }

    public ModulePermissionsContract LandmarkObjectContacts { get; set; }

    public ModulePermissionsContract LandmarkObjectFireDepartment { get; set; }

    public ModulePermissionsContract LandmarkObjectPreventiveFp { get; set; }

    public ModulePermissionsContract LandmarkObjectRescue { get; set; }

    public ModulePermissionsContract LandmarkObjectHazards { get; set; }

    public ModulePermissionsContract LandmarkObjectDocuments { get; set; }

    public ModuleResourceViewContract ResourceView { get; set; }

    public ModuleStationViewContract StationView { get; set; }

    public ModuleStationCockpitContract StationCockpit { get; set; }

    public LogisticModulePermissionContract Logistic { get; set; }
}
