/*
 * Holds one boolean for each kind of message receiver a caller may choose from. All switches every
 * flag on, while FromRights derives the flags from a user's recipient rights. Because this is a
 * struct, a bare new() starts with every flag false, and copies are independent values. Roles and
 * MissionReceivers have public setters and can change after construction; the other seven flags
 * are init-only and fixed once the initializer ends.
 */
using Common.Roles;
using static Common.Roles.RoleRights;

namespace DomainModel.Entitites.Messages
{
    public struct MessageReceiverTypeFilter
    {
        /// <summary>
        /// FromRights fills Roles from the Functions right, ExternalRoles from ExternalFunctions
        /// and OrganogramAreas from Organogram; the other mapped flags share their right's name.
        /// </summary>
        public bool Roles { get; set; }
        public bool Departments { get; init; }
        public bool ExternalRoles { get; init; }
        public bool DorbevexRoles { get; init; }
        public bool Resources { get; init; }
        public bool OrganogramAreas { get; init; }
        public bool ReceiverGroups { get; init; }
        public bool MissionStatuses { get; init; }

        /// <summary>
        /// Sets all nine flags to true, including MissionReceivers, which the initializer can set
        /// even though it is declared below.
        /// </summary>
        public static MessageReceiverTypeFilter All => new()
                                                       {
                                                           Roles = true,
                                                           Departments = true,
                                                           ExternalRoles = true,
                                                           DorbevexRoles = true,
                                                           Resources = true,
                                                           OrganogramAreas = true,
                                                           ReceiverGroups = true,
                                                           MissionStatuses = true,
                                                           MissionReceivers = true
                                                       };
        /// <summary>
        /// Like Roles, this flag can be set after construction; FromRights fills it from the
        /// MissionReceivers right. HasFlag is true only when every bit of the tested right is
        /// present. For example, rights of Departments | Resources give Departments and Resources
        /// true, DorbevexRoles and MissionStatuses true by rule, and the other five flags false.
        /// </summary>
        public bool MissionReceivers { get; set; }

        /// <summary>
        /// Maps right flags one-to-one onto filter flags. DorbevexRoles and MissionStatuses are
        /// always true whatever the rights. The result is never null despite the nullable return.
        /// Example: rights of SelectRoles only give Roles, DorbevexRoles and MissionStatuses true,
        /// all others false. With no rights set, only DorbevexRoles and MissionStatuses are true.
        /// </summary>
        public static MessageReceiverTypeFilter? FromRights(RoleRights.EMessageTasksAllowedRecipients rights) =>
                                                                                                           new MessageReceiverTypeFilter()
                                                                                                           {
                                                                                                               Roles = rights.HasFlag(EMessageTasksAllowedRecipients.Functions),
                                                                                                               Departments = rights.HasFlag(EMessageTasksAllowedRecipients.Departments),
                                                                                                               ExternalRoles = rights.HasFlag(EMessageTasksAllowedRecipients.ExternalFunctions),
                                                                                                               Resources = rights.HasFlag(EMessageTasksAllowedRecipients.Resources),
                                                                                                               OrganogramAreas = rights.HasFlag(EMessageTasksAllowedRecipients.Organogram),
                                                                                                               ReceiverGroups = rights.HasFlag(EMessageTasksAllowedRecipients.ReceiverGroups),
                                                                                                               MissionReceivers = rights.HasFlag(EMessageTasksAllowedRecipients.MissionReceivers),
                                                                                                               DorbevexRoles = true,
                                                                                                               MissionStatuses = true
                                                                                                           };

    }
}
