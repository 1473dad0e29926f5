using System;
using System.Collections.Generic;
using BraneMex.Enums;
using Common.Enums.EntityEnums;
using DomainServices.Security.Helpers;
using MiviZo.Infrastructure.UserSession.Interfaces;

namespace DomainModel.Security;

/// <summary>
/// Security context of one user on one site, read from the claims of an access token.
/// </summary>
public class SiteSecurityContext : ISecurityContext, ISiteContext
{
    /// <summary>
    /// Reads the claims the way ClaimsHelper writes them; the site id claim must be present.
    /// </summary>
    public SiteSecurityContext(IDictionary<string, string> claims)
    {
        var claimsContract = ClaimsHelper.GetClaimsContract(claims);

        SiteId = Guid.Parse(claims[ClaimsHelper.CLAIM_SiteId]);
        UserId = claimsContract.UserId;
        UserName = claimsContract.UserName;
        CurrentRoleId = claimsContract.CurrentRoleId;
        CreateDate = claimsContract.CreateDate ?? DateTime.UtcNow;
        DepartmentStationId = claimsContract.DepartmentStationId;
        ResourceId = claimsContract.ResourceId;
        AvailableRoles = claimsContract.Roles ?? new List<Guid>();
        TypeOfUser = (TypeOfUserEnum)claimsContract.TypeOfUser;
        AdministratorUserSubtype = (AdministratorUserSubtypeEnum?)claimsContract.AdministratorUserSubtype;
        SynchronizationClientName = claimsContract.SynchronizationClientName;
        ConnectedServerName = claimsContract.ConnectedServerName;
        IsActiveDirectorySynchronizationClient = claimsContract.IsActiveDirectorySynchronizationClient;
        BranemexAgentType = claimsContract.BranemexAgentType;
    }

    public Guid SiteId { get; }
    public Guid UserId { get; }
    public string UserName { get; }
    public Guid? CurrentRoleId { get; private set; }
    public DateTime CreateDate { get; }
    public Guid? DepartmentStationId { get; }
    public Guid? ResourceId { get; }
    public IEnumerable<Guid> AvailableRoles { get; }

    /// <summary>
    /// A context read from claims belongs to a signed-in user when the claims name one.
    /// </summary>
    public bool IsAuthenticated => UserId != Guid.Empty;

    public TypeOfUserEnum TypeOfUser { get; }
    public AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; }
    public string SynchronizationClientName { get; set; }
    public string ConnectedServerName { get; set; }
    public bool IsActiveDirectorySynchronizationClient { get; set; }
    public AgentTypeEnum? BranemexAgentType { get; }
    public string AccessToken { get; set; }

    public void UpdateCurrentRoleId(Guid? roleId)
    {
        CurrentRoleId = roleId;
    }
}
