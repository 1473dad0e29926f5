/*
 * Bundles the permissions for the mission modules into one result, with one property per module.
 * Most properties use ModulePermissionsContract or a subclass of it. OrganogramTemplate, however,
 * has its own shape without CanRead. Simulation, SimulationTemplate, Timeline and WeatherTimeline
 * all share the simulation permission type.
 */
using Contracts.Security.Permissions;

namespace DomainServices.Contracts.Security.Permissions;

public class MissionModulesPermissionsResultContract
{
    public MessageModulePermissionsContract Messages { get; set; }

    public ModuleWithFilterPermissionsContract Overview { get; set; }

    public ModuleCrmPermissionsContract Crm { get; set; }

    public OrganogramModulePermissionsContract Organogram { get; set; }

    public OrganogramTemplateModulePermissionsContract OrganogramTemplate { get; set; }

    public ModulePermissionsContract Resources { get; set; }

    public ModulePermissionsContract Victims { get; set; }

    public MapModulePermissionsContract Map { get; set; }

    public SimulationModulePermissionsContract Simulation { get; set; }

    public SimulationModulePermissionsContract SimulationTemplate { get; set; }

    public SimulationModulePermissionsContract Timeline { get; set; }

    public SimulationModulePermissionsContract WeatherTimeline { get; set; }

    public ModulePermissionsContract Cockpit { get; set; }

    public LogisticModulePermissionContract Logistic { get; set; }

    public ChecklistModulePermissionContract Checklist { get; set; }
}
