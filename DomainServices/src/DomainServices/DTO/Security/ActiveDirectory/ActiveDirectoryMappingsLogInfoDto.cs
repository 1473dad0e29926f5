/*
 * Active Directory mapping summary: whether any role or department station was mapped, plus the
 * mapped user groups.
 */
using System.Collections.Generic;

namespace DomainServices.Dto.Security.ActiveDirectory;

public class ActiveDirectoryMappingsLogInfoDto
{
    public bool IsAnyRoleMapped { get; set; }
    public bool IsAnyDepartmentStationMapped { get; set; }
    
    public IList<ActiveDirectoryGroupInfoDto> MappedUserGroups {get;set;}
}
