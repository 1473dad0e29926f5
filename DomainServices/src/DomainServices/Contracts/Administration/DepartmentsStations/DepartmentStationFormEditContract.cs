/*
 * Extends the form lookups with the current values of one department station for editing: address,
 * map position, parent, roles, flags, sharing duration, Active Directory groups, rights and email
 * server connection.
 */
using System;
using System.Collections.Generic;
using DomainServices.Contracts.Administration.EmailDetails;
using DomainServices.Dto.Security.ActiveDirectory;

namespace DomainServices.Contracts.Administration.DepartmentsStations;

public class DepartmentStationFormEditContract : DepartmentStationFormContract
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public string Abbreviation { get; set; }
    public string Phone { get; set; }
    public string Email { get; set; }
    public string City { get; set; }
    public string PostCode { get; set; }
    public string Street { get; set; }
    public string StreetNumber { get; set; }
    public string Description { get; set; }
    public bool IsLeading { get; set; }
    public bool HasExternalMissionOwner { get; set; }
    public bool HasSharedAccessToExternalMissions { get; set; }
    public string MapAddress { get; set; }
    public double? MapLatitude { get; set; }
    public double? MapLongitude { get; set; }
    public Guid? ParentId { get; set; }

    /// <summary>
    /// Reports only whether an ArcGIS password exists, not the password; both ArcGIS members are
    /// settable only inside this assembly.
    /// </summary>
    public bool HasArcgisPassword { get; internal set; }
    public string ArcgisUserName { get; internal set; }

    public IEnumerable<Guid> RoleIds { get; set; }

    public double MissionSharingDuration { get; set; }

    /// <summary>
    /// Kept separate from the inherited ActiveDirectoryGroups list.
    /// </summary>
    public List<ActiveDirectoryGroupInfoDto> CurrentActiveDirectoryGroups { get; set; }

    public bool IsMain { get; set; }
    public string ExternalId { get; set; }
    public int DepartmentRights { get; set; }
    /// <summary>
    /// Uses the display-side GetEmailContract, not the form input type.
    /// </summary>
    public GetEmailContract EmailServerConnection { get; set; }
}
