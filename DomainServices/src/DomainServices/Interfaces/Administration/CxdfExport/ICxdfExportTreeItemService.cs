/*
 * Supplies the items for a CXDF export tree, with one asynchronous method for each kind of
 * exportable data. Every method returns a List of CxdfExportTreeItemContract, so a caller can
 * treat the result of any method the same way when it assembles tree nodes. The methods take no
 * arguments except GetUsersExportTreeNode, so any filtering is fixed inside each method.
 */
using DomainServices.Contracts.Administration.CxdfExport;

namespace DomainServices.Interfaces.Administration.CxdfExport;

#pragma warning disable S104 // Files should not have too many lines of code
public interface ICxdfExportTreeItemService
{
    /// <summary>
    /// Abbreviations are split across three methods for mission, general and section lists, so each
    /// list can appear as its own item set.
    /// </summary>
    Task<List<CxdfExportTreeItemContract>> GetMissionAbbreviations();

    Task<List<CxdfExportTreeItemContract>> GetAbbreviations();

    Task<List<CxdfExportTreeItemContract>> GetSectionAbbreviations();

    Task<List<CxdfExportTreeItemContract>> GetRadioChannels();

    Task<List<CxdfExportTreeItemContract>> GetArcgisAccounts();

    Task<List<CxdfExportTreeItemContract>> GetDepartmentStationsExportTreeNode();

    Task<List<CxdfExportTreeItemContract>> GetRolesExportTreeNode();

    /// <summary>
    /// fetchAdminUsers must always be given; localOnly is optional and is false unless the caller
    /// passes true.
    /// </summary>
    Task<List<CxdfExportTreeItemContract>> GetUsersExportTreeNode(bool fetchAdminUsers, bool localOnly = false);

    Task<List<CxdfExportTreeItemContract>> GetVictimTriageLocationsExportNode();

    Task<List<CxdfExportTreeItemContract>> GetHospitalsExportTreeNode();

    Task<List<CxdfExportTreeItemContract>> GetSymbolsExportTreeNode();

    Task<List<CxdfExportTreeItemContract>> GetTypesOfResourcesExportNode();

    Task<List<CxdfExportTreeItemContract>> GetCategoriesExportNode();

    Task<List<CxdfExportTreeItemContract>> GetTypesExportNode();

    Task<List<CxdfExportTreeItemContract>> GetAlarmDetails();

    Task<List<CxdfExportTreeItemContract>> GetPredefinedMessages();

    Task<List<CxdfExportTreeItemContract>> GetMessageSubTypes();

    Task<List<CxdfExportTreeItemContract>> GetMessageTypes();

    Task<List<CxdfExportTreeItemContract>> GetMissionPriority();

    Task<List<CxdfExportTreeItemContract>> GetCommunicationDevices();

    Task<List<CxdfExportTreeItemContract>> GetDistricts();

    Task<List<CxdfExportTreeItemContract>> GetReports();

    Task<List<CxdfExportTreeItemContract>> GetMissions();

    Task<List<CxdfExportTreeItemContract>> GetSpecialEquipments();

    Task<List<CxdfExportTreeItemContract>> GetActiveDirectoryGroups();

    /// <summary>
    /// Returns symbol builder children; all other methods are named by the kind of data they
    /// supply.
    /// </summary>
    Task<List<CxdfExportTreeItemContract>> GetSymbolBuilderChildNodes();
}
#pragma warning restore S104 // Files should not have too many lines of code
