using Common.Roles;
using DomainModel.Entitites.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;

namespace DomainServices.Services.Messages.Internal;

internal class PlannedMessageAccessingSubservice : IPlannedMessageAccessingSubservice
{
    private readonly IUserSessionManager userSessionManager;
    private readonly IRoleConfigurationManager roleConfigurationManager;

    public PlannedMessageAccessingSubservice(IUserSessionManager userSessionManager,
                                             IRoleConfigurationManager roleConfigurationManager)
    {
        this.userSessionManager = userSessionManager;
        this.roleConfigurationManager = roleConfigurationManager;
    }

    public async Task<bool> CanAccessMessage(Guid currentRoleId, PlannedMessage plannedMessage)
    {
        var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();
        var currentUser = await userSessionManager.GetCurrentUserSession();
        var activeRolesIds = (await userSessionManager.GetCurrentDepartmentActiveRolesInMission(plannedMessage.MissionId, false)).Select(r => r.RoleId).ToList();

        // The indexer assumes every role id, current or active, has a configuration; a missing id
        // throws.
        var isRadioRole = roleConfigurations[currentRoleId].IsRadio;
        var isQualityManagerRole = roleConfigurations[currentRoleId].Functions.HasFlag(RoleFunctionEnum.QualityManager);
        // This is true when the current role is itself quality manager, or when any active role in
        // the mission's department has that function.
        var isQualityManagerRoleOnline = isQualityManagerRole || activeRolesIds.Any(r => roleConfigurations[r].Functions.HasFlag(RoleFunctionEnum.QualityManager));

        /// a sender have access if his role is the same than the one of the current user and if the department station is specified in the case of a missionless message
        /// (if the department station was specified, it surely was because the message was sent from a department rescue 
        /// and we do not want other people of other stations to have access to such department messages) 
        var canAccessAsOriginalSender = plannedMessage.CurrentSender.RoleId == null && plannedMessage.OriginalSender.RoleId == currentRoleId
                                      && (plannedMessage.OriginalSender.DepartmentStationId == null || plannedMessage.OriginalSender.DepartmentStationId == currentUser.DepartmentStationId);
        // A current sender overrides the original sender, so the original sender's access applies
        // only while CurrentSender.RoleId is null.
        var canAccessAsCurrentSender = plannedMessage.CurrentSender.RoleId == currentRoleId
                                       && (plannedMessage.CurrentSender.DepartmentStationId == null || plannedMessage.CurrentSender.DepartmentStationId == currentUser.DepartmentStationId);
        // Radio acts as a fallback only when no quality manager role is online. Neither role may
        // take a message whose original sender's role is still active, because that role can
        // handle it itself.
        var canAccessAsQualityManagerOrRadio = (isQualityManagerRole || isRadioRole && !isQualityManagerRoleOnline)
                                           && plannedMessage.CurrentSender.RoleId == null && plannedMessage.OriginalSender.RoleId is not null
                                           && (plannedMessage.OriginalSender.DepartmentStationId == null || plannedMessage.OriginalSender.DepartmentStationId == currentUser.DepartmentStationId)
                                           && !activeRolesIds.Contains(plannedMessage.OriginalSender.RoleId!.Value);
        return canAccessAsOriginalSender || canAccessAsCurrentSender || canAccessAsQualityManagerOrRadio;
    }
}
