/*
 * Links records that an import has already created to their related entities by name, and keeps
 * the import's progress counters. Each Connect method first pushes a localized status message. It
 * then resolves names in the incoming contracts to ids, using the passed department stations or
 * entities loaded from repositories, and saves each contract through the matching service's Edit.
 * The Added, Updated and Skipped counters and InputCount are shared state: ClearCounters must
 * reset them before counting starts, and each increment pushes a snapshot to the client notifier
 * and the import container. FinishImport sends the final result and clears the container.
 */
using Common;
using Common.Enums;
using Common.Exceptions;
using Common.Extensions;
using Common.Logging;
using DomainModel.ChangeEvents;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Administration.AlarmKeywords;
using DomainServices.Interfaces.Administration.CxdfImport;
using DomainServices.Interfaces.Administration.MessageReceiverGroup;
using DomainServices.Interfaces.Administration.MessageSubTypes;
using DomainServices.Interfaces.Administration.MessageTypes;
using DomainServices.Interfaces.Administration.PredefinedMessages;
using DomainServices.Interfaces.Administration.ResourceType;
using DomainServices.Interfaces.Administration.Roles;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Administration.CxdfExport;
using DomainServices.Contracts.Administration.PredefinedMessages;
using DomainServices.Contracts.Administration.MessageTypes;
using DomainServices.Contracts.Administration.MessageReceiverGroups;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Contracts.Administration.MessageSubTypes;
using Microsoft.Extensions.Configuration;
using System.Text.Json;
using DomainServices.Contracts.Administration.Users.Grid;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Administration.AlarmKeywords;

namespace DomainServices.Services.Administration.CxdfImport
{
	internal partial class CxdfImportService : ICxdfImportService
	{
		/// <summary>
		/// Sets department ids from RoleDepartmentNames and resource type ids from
		/// ResourceTypeNames, then edits the role. Names with no match are dropped silently. For
		/// example, names ["A","B"] where only "A" exists yield one id.
		/// </summary>
		private async Task ConnectRole(List<RoleImportContract> rolesContract, IList<DepartmentStation> departmentStationsEntity)
		{
			await TrySendNotificationWhenStatusChanged("CxdfImportService_ConnectRole");

			foreach (var contract in rolesContract)
			{
				var isEdit = false;
				if (contract.RoleDepartmentNames != null && contract.RoleDepartmentNames.Any())
				{
					contract.RoleDepartmentIds = departmentStationsEntity.Where(o => contract.RoleDepartmentNames.Contains(o.Name)).Select(o => o.Id).ToList();
					isEdit = true;
				}
				if(contract.ResourceTypeNames != null && contract.ResourceTypeNames.Any())
				{
					// The resource type repository is queried again for each role that has names,
					// matching on the Type property.
					contract.ResourceTypeIds = resourceTypeRepository.GetAll().Where(o => contract.ResourceTypeNames.Contains(o.Type)).Select(o => o.Id).ToList();
					isEdit = true;
				}

				// A role is edited only if at least one of its name lists was non-empty, so roles
				// with nothing to link are left as imported.
				if (isEdit)
				{
					await roleService.Edit(contract);
				}
			}
		}
		/// <summary>
		/// Loads all roles once, then rebuilds each user's departments, resource type departments
		/// and roles from name lists. A null list leaves that contract property unchanged, while an
		/// empty list makes it empty.
		/// </summary>
		private async Task ConnectUser(List<UserImportContract> usersContract, IList<DepartmentStation> departmentStationsEntity)
		{
			await TrySendNotificationWhenStatusChanged("CxdfImportService_ConnectUser");

			var roles = await roleRepository.GetAll().ToListAsync();

			foreach (var userContract in usersContract)
			{
				if (userContract.UserDepartmentNames != null)
				{
					// Only the department whose name equals FavoriteDepartmentName is marked main.
					// If the favorite is not among the names, no department is main.
					userContract.Departments = departmentStationsEntity.Where(o => userContract.UserDepartmentNames.Contains(o.Name))
						.Select(o => new DepartmentInputContract { Id = o.Id, IsSelected = true, IsMain = userContract.FavoriteDepartmentName == o.Name })
						.ToList();
				}
				if (userContract.ResourceTypeDepartmentNames != null)
				{
					// Resource type departments are never marked main.
					userContract.ResourceTypeDepartments = departmentStationsEntity.Where(o => userContract.ResourceTypeDepartmentNames.Contains(o.Name))
						.Select(o => new DepartmentInputContract { Id = o.Id, IsSelected = true, IsMain = false })
						.ToList();
				}
				if(userContract.UserRoleNames != null)
				{
					userContract.Roles = roles.Where(o => userContract.UserRoleNames.Contains(o.Name))
						.Select(o=> new RoleInputContract { Id = o.Id, IsSelected = true, IsMain = userContract.FavoriteRoleName == o.Name }).ToList();
				}

				// A failing Edit is written to the console and the loop goes on, so one invalid
				// user does not stop the others.
				try
				{
					await userService.Edit(userContract, true);
				}
				catch (Exception exc)
				{
					Console.WriteLine($"Validation error when connecting user {userContract.Name}: {exc.Message}");
				}
			}
		}
		/// <summary>
		/// Every receiver group is edited. Its RoleMembers list is rebuilt from the member names,
		/// and a member whose names do not resolve is still added, with those ids left at their
		/// defaults.
		/// </summary>
		private async Task ConnectReceiverGroup(List<Tuple<MessageReceiverGroupsFormInputContract, List<MessageReceiverGroupRoleMemberContract>>> receiverGroupToRoleMembers, IList<DepartmentStation> departmentStationsEntity)
		{
			await TrySendNotificationWhenStatusChanged("CxdfImportService_ConnectReceiverGroup");

			var roles = await roleRepository.GetAll().ToListAsync();

			foreach (var (contract, members) in receiverGroupToRoleMembers)
			{
				// Replacing the list means only members built here are sent, not whatever the
				// contract held before.
				contract.RoleMembers = new List<MessageReceiverGroupRoleMemberContract>();
				foreach (var member in members)
				{
					var memberInput = new MessageReceiverGroupRoleMemberContract();
					if (!string.IsNullOrEmpty(member.DepartmentStationName))
					{
						// Exact name match. With duplicate names, the first department wins.
						var dep = departmentStationsEntity.FirstOrDefault(o => o.Name == member.DepartmentStationName);
						if (dep != null)
						{
							memberInput.DepartmentStationId = dep.Id;
						}
					}
					if (!string.IsNullOrEmpty(member.RoleName))
					{
						var role = roles.FirstOrDefault(o => o.Name == member.RoleName);
						if (role != null)
						{
							memberInput.RoleId = role.Id;
						}
					}

					contract.RoleMembers.Add(memberInput);
				}

				await messageReceiverGroupService.Edit(contract);
			}
		}

		/// <summary>
		/// Symbols are loaded once. A resource type whose SymbolName matches no symbol is not
		/// edited at all.
		/// </summary>
		private async Task ConnectResourceType(List<ResourceTypeImportContract> resourceTypesContract)
		{
			await TrySendNotificationWhenStatusChanged("CxdfImportService_ConnectResourceType");

			var symbols = await symbolRepository.GetAll().ToListAsync();

			foreach (ResourceTypeImportContract contract in resourceTypesContract)
			{
				var symbol = symbols.FirstOrDefault(o => o.SymbolName == contract.SymbolName);
				if (symbol != null)
				{
					contract.SymbolId = symbol.Id;
					await resourceTypeService.Edit(contract);
				}
			}
		}

		/// <summary>
		/// Receivers whose role name matches no role are dropped. The message type is still edited,
		/// even when its receiver list ends up empty.
		/// </summary>
		private async Task ConnectMessageType(List<Tuple<MessageTypeInputFormContract, List<MessageTypeReceiverInputContract>>> messageTypesContract)
		{
			await TrySendNotificationWhenStatusChanged("CxdfImportService_ConnectMessageType");

			var roles = await roleRepository.GetAll().ToListAsync();

			foreach (var (contract, receivers) in messageTypesContract)
			{
				contract.Receiver = new List<MessageTypeReceiverInputContract>();
				foreach (var receiver in receivers)
				{
					var role = roles.FirstOrDefault(o => o.Name == receiver.RoleName);
					if (role != null)
					{
						contract.Receiver.Add(new MessageTypeReceiverInputContract()
						{ 	
							IsCc = receiver.IsCc,
							RoleId = role.Id
						});
					}
				}

				await messageTypeService.Edit(contract);
			}
		}

		/// <summary>
		/// Resolves MessageTypeName to an id against all message types loaded once. Sub types with
		/// no matching type are skipped.
		/// </summary>
		private async Task ConnectMessageSubType(List<MessageSubTypeImportContract> messageSubTypesContract)
		{
			await TrySendNotificationWhenStatusChanged("CxdfImportService_ConnectMessageSubType");

			var messageTypes = await messageTypeRepository.GetAll().ToListAsync();

			foreach (var contract in messageSubTypesContract)
			{
				var messageType = messageTypes.FirstOrDefault(o => o.Name == contract.MessageTypeName);
				if (messageType != null)
				{
					contract.MessageType = messageType.Id;
					await messageSubTypeService.Edit(contract);
				}
			}
		}

		/// <summary>
		/// Same resolution as for sub types. Predefined messages whose type name is unknown are not
		/// edited.
		/// </summary>
		private async Task ConnectPredefinedMessage(List<FormPredefinedMessageInputContract> predefinedMessagesContract)
		{
			await TrySendNotificationWhenStatusChanged("CxdfImportService_ConnectPredefinedMessage");

			var messageTypes = await messageTypeRepository.GetAll().ToListAsync();

			foreach (var contract in predefinedMessagesContract)
			{
				var messageType = messageTypes.FirstOrDefault(o => o.Name == contract.MessageTypeName);
				if (messageType != null)
				{
					contract.MessageType = messageType.Id;
					await predefinedMessageService.Edit(contract);
				}
			}
		}

		private static bool CanSendNotification(int value)
		{
			return true;
		}

		/// <summary>
		/// Builds a snapshot of the current counters and sends it to the client, then stores it in
		/// the import container.
		/// </summary>
		private async Task TrySendNotificationWhenCounterChanged(int value)
		{
			if (CanSendNotification(value))
			{
				var importStatus = new ImportStatusChangedEvent(Added, Updated, Skipped, InputCount, userId);

				await importClientNotifier.ImportStatusChanged(importStatus);
				await importCxdfContainer.SetImportStatus(importStatus);
			}
		}

		/// <summary>
		/// Logs the localized status text and sends it with the counters. Unlike counter changes,
		/// it is not stored in the container.
		/// </summary>
		private async Task TrySendNotificationWhenStatusChanged(string statusKey)
		{
			var status = localizationProvider.GetLocalizedValue(statusKey);
			logger.Info(status);

			await importClientNotifier.ImportStatusChanged(new ImportStatusChangedEvent(Added, Updated, Skipped, InputCount, status, userId));
		}

		/// <summary>
		/// Each increment is followed by a snapshot push, so every counted record produces one
		/// client notification.
		/// </summary>
		private async Task IncreaseAddedCount()
		{
			Added++;
			await TrySendNotificationWhenCounterChanged(Added);
		}

		private async Task IncreaseUpdatedCount()
		{
			Updated++;
			await TrySendNotificationWhenCounterChanged(Updated);
		}

		private async Task IncreaseSkippedCount()
		{
			Skipped++;
			await TrySendNotificationWhenCounterChanged(Skipped);
		}

		/// <summary>
		/// InputCount sums the Data entries of all details in all sections. For example, one
		/// section with detail counts 3 and 4 and another with 5 gives 12. It also empties
		/// resultExtras and sends a zero snapshot.
		/// </summary>
		private async Task ClearCounters(IEnumerable<CxdfExportSection> list)
		{
			Skipped = 0;
			Updated = 0;
			Added = 0;
			InputCount = list.SelectMany(section => section.Details).Sum(details => details.Data.Count);
			resultExtras.Clear();
			await TrySendNotificationWhenCounterChanged(0);
		}

		/// <summary>
		/// Extras are joined with ";", so ["a","b"] becomes "a;b". The container's status and
		/// pending data are cleared before the final event reaches the client.
		/// </summary>
		public async Task FinishImport(ImportStatusResultEnum importStatusResult, List<TranslatedClientMessage> translatedClientMessages, Guid? userId)
		{
			var finishRes = new ImportStatusChangedEvent(Added, Updated, Skipped, InputCount, importStatusResult, translatedClientMessages, this.userId)
			{
				ResultExtra = resultExtras != null ? string.Join(";", resultExtras) : string.Empty
			};
			logger.Info("Finished");
			await importCxdfContainer.SetImportStatus((ImportStatusChangedEvent)null);
			await importCxdfContainer.SetDataToImport(null, null);
			await importClientNotifier.ImportStatusChanged(finishRes);
		}

		/// <summary>
		/// Keeps only errors whose ClientMessage is a TranslatedClientMessage. Null Errors give an
		/// empty list.
		/// </summary>
		private List<TranslatedClientMessage> GetTranslatedClientMessages(ValidationErrorException validationErrorException)
		{	
			if(validationErrorException.Errors != null)
				return validationErrorException.Errors.Where(o => o.ClientMessage is TranslatedClientMessage).Select(o => (TranslatedClientMessage)o.ClientMessage).ToList();

			return new List<TranslatedClientMessage>();
		}

		/// <summary>
		/// Returns true when Id and ExternalId both match, or when any value equals b's value at
		/// the same index, since &amp;&amp; binds tighter than ||. For example, values ["x","y"]
		/// against ["z","y"] match at index 1 and give true even when the Ids differ.
		/// </summary>
		private bool AreUniqueValueContractsEqual(UniqueValueContract a, UniqueValueContract b)
		{
			var aValueMatchesB = a.Values.Select((v, i) => b.Values.ElementAtOrDefault(i) == v);
			return a.Id == b.Id
			&& a.ExternalId == b.ExternalId
			|| aValueMatchesB.Any(x => x);
		}
	}
}
