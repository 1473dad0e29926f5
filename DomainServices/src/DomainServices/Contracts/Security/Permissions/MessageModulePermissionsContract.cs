/*
 * Adds flags for outgoing, incoming, note and planned messages, plus the recipients that message
 * tasks may target, to the common module permissions.
 */
using Common.Roles;
using static Common.Roles.RoleRights;

namespace DomainServices.Contracts.Security.Permissions;

public class MessageModulePermissionsContract : ModulePermissionsContract
{
    public bool IsOutgoingEnabled { get; set; }

    public bool IsNoteEnabled { get; set; }

    public bool IsIncomingEnabled { get; set; }

    public bool IsPlannedEnabled { get; set; }

    public EMessageTasksAllowedRecipients AllowedRecipients { get; set; }
}
