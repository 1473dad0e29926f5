/*
 * Builds the list of roles a message can be addressed to, taking role names and descriptions from
 * the configurations returned by the role configuration manager. GetRoles gets base role ids from
 * GetIdsOfRoles according to the filter, adds the required ids and then removes the excluded ones.
 * It marks a role online when it appears among the active roles. Offline roles with email
 * forwarding during absence are appended after those, and each group is sorted by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums;
using Common.Enums.EntityEnums;
using MiviZo.Infrastructure.UserSession.Contracts;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Security.Roles;

namespace DomainServices.Services.Messages.Internal;

internal class MessageRoleReceiverSubservice : IMessageRoleReceiverSubservice
{
	private readonly IRoleConfigurationManager roleConfigurationManager;

	public MessageRoleReceiverSubservice(IRoleConfigurationManager roleConfigurationManager)
	{
		this.roleConfigurationManager = roleConfigurationManager;
	}

	public async Task<IEnumerable<IMessageReceiver>> GetRoles(RoleFilterEnum roleFilter, IEnumerable<UserActiveRoleContract> allActiveRoles, IEnumerable<OfflineRoleWithEmailForwardingDuringAbsenceContract> offlineRolesWithEmailForwardingDuringAbsence, IEnumerable<Guid> idsOfRequiredRoles = null, IEnumerable<Guid> idsOfRolesToExclude = null)
	{
		// A null list means none are required or excluded, so the set operations below can run
		// without null checks.
		idsOfRequiredRoles ??= Enumerable.Empty<Guid>();
		idsOfRolesToExclude ??= Enumerable.Empty<Guid>();

		var roleConfigurations = await roleConfigurationManager.GetRoleConfigurations();

		// Exclusion is applied after the union, so an id that is both required and excluded is
		// dropped.
		var idsOfRoles = GetIdsOfRoles(roleFilter, allActiveRoles, roleConfigurations)
			.Union(idsOfRequiredRoles)
			.Except(idsOfRolesToExclude)
			.Distinct();
		
		// Every remaining id must have a configuration entry, because the dictionary indexer
		// throws for a missing key.
		var roles = idsOfRoles
			.Select(id => new MessageRoleReceiverContract
			{
				Id = id,
				Availability = allActiveRoles.Any(ar => ar.RoleId == id) ? MessageReceiverAvailabilityEnum.Online : MessageReceiverAvailabilityEnum.Offline,
				Name = roleConfigurations[id].Name + ": " + roleConfigurations[id].ShortDescription,
				ShortName = roleConfigurations[id].Name
			}).ToList();

		// The configured roles come first and the forwarding roles follow. The forwarding part is
		// only built when the returned sequence is enumerated.
		return roles
			.OrderBy(x => x.Name)
			.Union(offlineRolesWithEmailForwardingDuringAbsence.Select(orwefda => new MessageRoleReceiverContract
				{
					Id = orwefda.Id,
					Availability = MessageReceiverAvailabilityEnum.Offline,
					Name = orwefda.Name + ": " + orwefda.ShortDescription,
					ShortName = orwefda.Name,
					HasEmailForwardingDuringAbsence = true,
				})
				.OrderBy(x => x.Name));
	}
	private IList<Guid> GetIdsOfRoles(RoleFilterEnum roleFilter, IEnumerable<UserActiveRoleContract> allActiveRoles, IDictionary<Guid, RoleConfigurationContract> roleConfigurations)
	{
		// All takes the distinct ids of the active roles. OnlySigningUser ignores the active roles
		// and takes every configured role carrying the signing flag.
		return roleFilter switch
		{
			RoleFilterEnum.All => allActiveRoles.Select(r => r.RoleId).Distinct().ToList(),
			RoleFilterEnum.OnlySigningUser => roleConfigurations.Where(r => r.Value.Functions.HasFlag(global::Common.Roles.RoleFunctionEnum.Can_sign_files_with_signing_user_even_if_not_loggedin)).Select(r => r.Key).ToList(),
			_ => throw new NotSupportedException($"Role filter not supported: {roleFilter}."),
		};
	}
}
