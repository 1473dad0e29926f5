/*
 * Delivers security actions through the central web hub. Forced logout, forced mission exit and
 * permission changes go to every connection of one user, keyed by the user id string. Role
 * readiness and mission role changes are broadcast to one shared security group. Each method
 * returns the send task without awaiting it, so the caller must await it and handle its errors.
 */
using System;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Models;
using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;
using Common;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Notifiers;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.Notifiers;

public class SecurityClientNotifier(ITopicHubContext<CentralWebHub> hubContext) : ISecurityClientNotifier
{
  private const string group = "/central/security";

  private ITopicHubContext<CentralWebHub> _hubContext = hubContext;

  public Task ForceUserLogout(Guid userId, ClientMessage clientMessage, string validAccessTokenHash)
  {
    return _hubContext.Clients.User(userId.ToString())
      .SendAsync("forceLogout", new { clientMessage, validAccessTokenHash });
  }

  public Task ForceExitFromMission(Guid userId, Guid missionId, ClientMessage clientMessage)
  {
    return _hubContext.Clients.User(userId.ToString())
      .SendAsync("forceExitFromMission", missionId, new { clientMessage });
  }

  public Task ForceUserPermissionChange(Guid userId, MissionRolesTakeoverContract userRemoved,
    bool allowToLogout = false)
  {
    return _hubContext.Clients.User(userId.ToString())
      .SendAsync("forceUserPermissionChange", userRemoved, allowToLogout);
  }

  public Task UserRoleReadinessChange(RoleReadinessChangedEvent readinessChange)
  {
    return _hubContext.Clients.Group(group).SendAsync("userRoleReadinessChange", readinessChange);
  }

  public Task MissionRolesChanged(MissionRolesChangedContract missionRolesChangedContract)
  {
    return _hubContext.Clients.Group(group).SendAsync("missionRolesChanged", missionRolesChangedContract);
  }
}
