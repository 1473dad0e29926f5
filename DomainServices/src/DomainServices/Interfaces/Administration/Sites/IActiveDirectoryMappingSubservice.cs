using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Dto.Administration.ActiveDirectory;
using DomainServices.Dto.Security.ActiveDirectory;

namespace DomainServices.Interfaces.Administration.Sites;

/// <summary>
/// Handles Active Directory role or department group mappings
/// </summary>
public interface IActiveDirectoryMappingSubservice
{
    /// <summary>
    /// Gets all available active directory groups.
    /// </summary>
    Task<IList<ActiveDirectoryGroupInfoDto>> GetGroups();

    /// <summary>
    /// Updates role's active directory assignment.
    /// </summary>
    Task UpdateActiveDirectoryRoleGroupMappings(RoleFormInputContract roleFormInputContract);

    /// <summary>
    /// Updates departments's active directory assignment.
    /// </summary>
    Task UpdateActiveDirectoryDepartmentGroupMappings(DepartmentStationFormInputContract roleFormInputContract);

    /// <summary>
    /// Gets current mappings of Active Directory user types
    /// </summary>
    Task<List<ActiveDirectoryUserTypeMappingDto>> GetActiveDirectoryUserTypesMappings();


    /// <summary>
    /// Updates site Active directory user types mappings.
    /// </summary>
    /// <param name="userTypesMappingsContract">Active directory user types mappings.</param>
    Task UpdateActiveDirectoryUserTypesMappings(
        ActiveDirectoryUserTypesMappingsContract userTypesMappingsContract);
}
