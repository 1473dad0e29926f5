using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Contracts.Administration.AlarmKeywords;
using DomainServices.Contracts.Administration.AlarmDetails;
using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Administration.CxdfExport;
using DomainServices.Contracts.Administration.CxdfImport;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Contracts.Administration.MapLayers;
using DomainServices.Contracts.Administration.MessageAbbreviations;
using DomainServices.Contracts.Administration.MessageReceiverGroups;
using DomainServices.Contracts.Administration.MessageSubTypes;
using DomainServices.Contracts.Administration.MessageTypes;
using DomainServices.Contracts.Administration.PredefinedMessages;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourceTypes;
using DomainServices.Contracts.Administration.Roles;
using DomainServices.Contracts.Administration.Resources.ResourcesGroups;
using DomainServices.Contracts.Administration.Symbols;
using DomainServices.Contracts.Administration.VictimHints;
using DomainServices.Contracts.Administration.VictimTriageLocations;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.Import.PredefinedLayerGroup;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Interfaces.Administration.CxdfImport;
using Microsoft.EntityFrameworkCore;
using MiviZo.SymbolBuilder.Contracts;
using Newtonsoft.Json;

namespace DomainServices.Services.Administration.CxdfImport
{
	internal partial class CxdfImportService : ICxdfImportService
	{
		/// <summary>
		/// Returns stored resources whose name and service type each appear among the group's input
		/// members. The name list and the type list are matched on their own, so a resource can
		/// match a name from one member and a type from another.
		/// </summary>
		public async Task<List<(Guid Id, ResourceServicesEnum ResourceService, string Name)>> GetResourceWithSameName(ResourceGroupImportContract contract)
		{
			List<ResourceServicesEnum> serviceTypes = contract.InputMembers.Select(s => s.ResourceService).ToList();
			List<string> names = contract.InputMembers.Select(s => s.Name).ToList();
			// The filter runs in the database and only Id, ServiceType and Name are loaded.
			// Grouping then numbers the duplicates within each name and type pair from 1, but only
			// the items are returned. With no stored matches the result is empty.
			var groups = (await resourceRepository.GetMany(s => names.Contains(s.Name) && serviceTypes.Contains(s.ServiceType)).Select(s => new { s.Id, s.ServiceType, s.Name }).ToListAsync()).GroupBy(x => new { x.ServiceType, x.Name }).SelectMany(x => x.OrderBy(m => m.ServiceType).ThenBy(m => m.Name).Select((m, i) => new { Index = i + 1, Item = m }));
			// This numbering of the input members is never read by the return below.
			var partinionedContractItems = contract.InputMembers.GroupBy(x => new { x.ResourceService, x.Name }).SelectMany(x => x.OrderBy(m => m.ResourceService).ThenBy(m => m.Name).Select((m, i) => new { Index = i + 1, Item = m }));
			// Items taken from query results are never null here, so every matched resource is
			// returned, duplicates included.
			return groups.Where(x => x.Item is not null).Select(x => (x.Item.Id, x.Item.ServiceType, x.Item.Name)).ToList();
		}

		/// <summary>
		/// Saves the Active Directory user type mappings and increments the added count.
		/// </summary>
		/// <param name="data">The serialized data representing the user type mappings form (JSON format).</param>
		/// <param name="ifExist">Specifies the action to be taken if the mappings already exist.</param>
		/// <param name="context">The processing context containing references to repositories and state.</param>
		private async Task ProcessActiveDirectoryUserTypesMappings(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			ActiveDirectoryUserTypesMappingsFormContract mappingsForm = JsonConvert.DeserializeObject<ActiveDirectoryUserTypesMappingsFormContract>(data);
			UniqueValueContract rowUniqueValueContract = mappingsForm.GetUniqueValueContract();
			// This lookup's result is not used; the mappings are saved whether or not the value is
			// already known.
			UniqueValueContract uniqueValueContract = context.UniqueValues.FirstOrDefault(s => s.Equals(rowUniqueValueContract));
			// The id returned by the save is written back onto the form.
			mappingsForm.Id = (await activeDirectoryUserTypesService.ModifyUserTypesMappings(mappingsForm)).Id;
			await IncreaseAddedCount();
		}

		private delegate Task ProcessDetailDelegate(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context);

		/// <summary>
		/// Sorts the sections in place by category, in AdminCategoryEnum order; null entries go
		/// first and are skipped by the caller.
		/// </summary>
		private static void ReorderExportSections(List<CxdfExportSection> exportedSections)
		{
			exportedSections.Sort((first, second) => (first == null ? -1 : (int)first.Category).CompareTo(second == null ? -1 : (int)second.Category));
		}

		/// <summary>
		/// Summary of a finished import: the counters, the extra result notes joined by ";" and the
		/// collected client messages.
		/// </summary>
		private ImportCxdfFileResultContract PrepareImportResultContract(List<TranslatedClientMessage> translatedClientMessages)
		{
			return new ImportCxdfFileResultContract
			{
				Success = true,
				Added = Added,
				Updated = Updated,
				Skipped = Skipped,
				InputCount = InputCount,
				ResultExtra = string.Join(";", resultExtras),
				TranslatedClientMessages = translatedClientMessages
			};
		}

		/// <summary>
		/// Hands every serialized row of the detail, in order, to the item kind's routine with the
		/// shared context.
		/// </summary>
		private async Task ProcessExportDetailCommon(CxdfExportDetail detail, ReactionIfErrorEnum ifExist, CxdfProcessingContext context, ProcessDetailDelegate processDetail)
		{
			foreach (var data in detail.Data)
			{
				await processDetail(data, ifExist, context);
			}
		}

		/// <summary>
		/// Adds the row, or, when its unique values match a stored record, overwrites that record
		/// or skips the row as ifExist says; the matching counter is increased. Returns false for a
		/// skipped row, whose contract then has no id.
		/// </summary>
		private async Task<bool> AddOrEditImportedEntity<T>(T contract, ReactionIfErrorEnum ifExist, CxdfProcessingContext context, IAddableEntityService<T> addService, IEditableEntityService<T> editService)
			where T : IFormInputContract
		{
			var rowUniqueValueContract = contract.GetUniqueValueContract();
			var existingItem = context.UniqueValues.FirstOrDefault(x => x.Equals(rowUniqueValueContract));

			if (existingItem != null)
			{
				if (ifExist != ReactionIfErrorEnum.Overwrite)
				{
					await IncreaseSkippedCount();
					return false;
				}

				contract.Id = existingItem.Id;
				await editService.Edit(contract);
				await IncreaseUpdatedCount();
			}
			else
			{
				contract.Id = (await addService.Add(contract)).Id;
				await IncreaseAddedCount();
			}

			return true;
		}

		private Task ProcessAlarmDetail(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
			=> AddOrEditImportedEntity(JsonConvert.DeserializeObject<AlarmDetailFormInputContract>(data), ifExist, context, alarmDetailService, alarmDetailService);

		private Task ProcessLayers(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
			=> AddOrEditImportedEntity(JsonConvert.DeserializeObject<MapPredefinedLayerInputContract>(data), ifExist, context, mapPredefinedLayerService, mapPredefinedLayerService);

		private Task ProcessVictimTriageLocations(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
			=> AddOrEditImportedEntity(JsonConvert.DeserializeObject<VictimTriageLocationFormInputContract>(data), ifExist, context, victimTriageLocationService, victimTriageLocationService);

		private Task ProcessAbbreviations(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
			=> AddOrEditImportedEntity(JsonConvert.DeserializeObject<MessageAbbreviationFormInputContract>(data), ifExist, context, messageAbbreviationService, messageAbbreviationService);

		private Task ProcessObservations(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
			=> AddOrEditImportedEntity(JsonConvert.DeserializeObject<VictimObservationHintFormInputContract>(data), ifExist, context, victimObservationHintService, victimObservationHintService);

		private Task ProcessDiagnosis(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
			=> AddOrEditImportedEntity(JsonConvert.DeserializeObject<VictimDiagnoseHintFormInputContract>(data), ifExist, context, victimDiagnoseHintService, victimDiagnoseHintService);

		private Task ProcessPredefinedMonitoringId(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
			=> AddOrEditImportedEntity(JsonConvert.DeserializeObject<CommunicationDeviceFormInputContract>(data), ifExist, context, communicationDeviceService, communicationDeviceService);

		private Task ProcessRadioChannel(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
			=> AddOrEditImportedEntity(JsonConvert.DeserializeObject<RadioChannelFormInputContract>(data), ifExist, context, radioChannelService, radioChannelService);

		private Task ProcessSymbols(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
			=> AddOrEditImportedEntity(JsonConvert.DeserializeObject<SymbolFormInputContract>(data), ifExist, context, symbolService, symbolService);

		/// <summary>
		/// Stored message types are kept with their exported receivers, which ConnectMessageType
		/// later resolves by role name; until then the type is saved without receivers.
		/// </summary>
		private async Task ProcessMessageTypes(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			var contract = JsonConvert.DeserializeObject<MessageTypeInputFormContract>(data);
			var receivers = contract.Receiver?.ToList() ?? new List<MessageTypeReceiverInputContract>();
			contract.Receiver = new List<MessageTypeReceiverInputContract>();

			if (await AddOrEditImportedEntity(contract, ifExist, context, messageTypeService, messageTypeService))
			{
				messageTypesContract.Add(Tuple.Create(contract, receivers));
			}
		}

		/// <summary>
		/// Stored subtypes are linked to their message type by name in ConnectMessageSubType.
		/// </summary>
		private async Task ProcessJobType(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			var contract = JsonConvert.DeserializeObject<MessageSubTypeImportContract>(data);

			if (await AddOrEditImportedEntity<MessageSubTypeFormInputContract>(contract, ifExist, context, messageSubTypeService, messageSubTypeService))
			{
				messageSubTypesContract.Add(contract);
			}
		}

		/// <summary>
		/// Stored predefined messages are linked to their message type by name in
		/// ConnectPredefinedMessage.
		/// </summary>
		private async Task ProcessPredefinedMessage(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			var contract = JsonConvert.DeserializeObject<FormPredefinedMessageInputContract>(data);

			if (await AddOrEditImportedEntity(contract, ifExist, context, predefinedMessageService, predefinedMessageService))
			{
				predefinedMessagesContract.Add(contract);
			}
		}

		/// <summary>
		/// Stored alarm keywords get their mission priority by name in LoadAlarmKeywordsAsync.
		/// </summary>
		private async Task ProcessMissionAbbreviation(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			var contract = JsonConvert.DeserializeObject<FormAlarmKeywordInputContract>(data);

			if (await AddOrEditImportedEntity(contract, ifExist, context, alarmKeywordService, alarmKeywordService))
			{
				alarmKeywordsContract.Add(contract);
			}
		}

		/// <summary>
		/// Stored resource types get their symbol by name in ConnectResourceType.
		/// </summary>
		private async Task ProcessResourcesTypes(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			var contract = JsonConvert.DeserializeObject<ResourceTypeImportContract>(data);

			if (await AddOrEditImportedEntity<FormResourceTypeInputContract>(contract, ifExist, context, resourceTypeService, resourceTypeService))
			{
				resourceTypesContract.Add(contract);
			}
		}

		/// <summary>
		/// Stored roles get their department and resource type ids by name in ConnectRole.
		/// </summary>
		private async Task ProcessRoles(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			var contract = JsonConvert.DeserializeObject<RoleImportContract>(data);

			if (await AddOrEditImportedEntity<RoleFormInputContract>(contract, ifExist, context, roleService, roleService))
			{
				rolesContract.Add(contract);
			}
		}

		/// <summary>
		/// Stored receiver groups are kept with their exported role members, which
		/// ConnectReceiverGroup later resolves by name; until then the group is saved without them.
		/// </summary>
		private async Task ProcessReceiverGroups(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			var contract = JsonConvert.DeserializeObject<MessageReceiverGroupsFormInputContract>(data);
			var roleMembers = contract.RoleMembers ?? new List<MessageReceiverGroupRoleMemberContract>();
			contract.RoleMembers = new List<MessageReceiverGroupRoleMemberContract>();

			if (await AddOrEditImportedEntity(contract, ifExist, context, messageReceiverGroupService, messageReceiverGroupService))
			{
				receiverGroupToRoleMembers.Add(Tuple.Create(contract, roleMembers));
			}
		}

		/// <summary>
		/// Stored users get their departments and roles by name in ConnectUser.
		/// </summary>
		private async Task ProcessUsers(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			var contract = JsonConvert.DeserializeObject<UserImportContract>(data);

			var rowUniqueValueContract = contract.GetUniqueValueContract();
			var existingItem = context.UniqueValues.FirstOrDefault(x => x.Equals(rowUniqueValueContract));

			if (existingItem != null)
			{
				if (ifExist != ReactionIfErrorEnum.Overwrite)
				{
					await IncreaseSkippedCount();
					return;
				}

				contract.Id = existingItem.Id;
				await userService.Edit(contract);
				await IncreaseUpdatedCount();
			}
			else
			{
				contract.Id = (await userService.Add(contract)).Id;
				await IncreaseAddedCount();
			}

			usersContract.Add(contract);
		}

		/// <summary>
		/// Stored departments that name a parent are linked to it by name in
		/// ConnectDepartmentWithParent.
		/// </summary>
		private async Task ProcessDepartmentStation(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			var contract = JsonConvert.DeserializeObject<DepartmentStationImportContract>(data);

			if (await AddOrEditImportedEntity<DepartmentStationFormInputContract>(contract, ifExist, context, departmentStationService, departmentStationService)
				&& !string.IsNullOrEmpty(contract.ParentDepartmentName))
			{
				parentDepartment.Add(Tuple.Create(contract, contract.ParentDepartmentName));
			}
		}

		/// <summary>
		/// Saves the single map account setting and the default map settings carried with it;
		/// ifExist is not used, the imported values replace the stored ones.
		/// </summary>
		private async Task ProcessArcGisAccount(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			var contract = JsonConvert.DeserializeObject<ArcGisImportContract>(data);

			if (contract.ArcgisInputContract != null)
			{
				await arcgisAccountService.Upsert(contract.ArcgisInputContract);
			}

			if (contract.DefaultMapSettingsContract != null)
			{
				await mapSettingsService.AddAsync(contract.DefaultMapSettingsContract);
			}

			await IncreaseAddedCount();
		}

		/// <summary>
		/// Saves a symbol definition; an existing one is updated only when ifExist is Overwrite.
		/// </summary>
		private async Task ProcessSymbolBuilder(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			var contract = JsonConvert.DeserializeObject<SymbolDefinitionContract>(data);

			await symbolBuilderService.AddUpdateSymbolDefinition(contract, allowUpdate: ifExist == ReactionIfErrorEnum.Overwrite);
			await IncreaseAddedCount();
		}

		/// <summary>
		/// The resource's symbol, department, radio channel and district names are resolved to ids
		/// before it is saved; stored resources get their station in ConnectStations.
		/// </summary>
		private async Task ProcessPredefinedResources(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			var contract = JsonConvert.DeserializeObject<ResourceImportContract>(data);
			await ConnectResourceRelations(contract);

			if (await AddOrEditImportedEntity<AddEditResourceContract>(contract, ifExist, context, resourceService, resourceService))
			{
				resourcesContract.Add(contract);
			}
		}

		/// <summary>
		/// The group's names are resolved to ids against the lists loaded into the context before
		/// it is saved; stored groups get their station in ConnectStations.
		/// </summary>
		private async Task ProcessPredefinedGroups(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			var contract = JsonConvert.DeserializeObject<ResourceGroupImportContract>(data);
			await ConnectResourceGroupRelations(contract, context.ResourceTypeList, context.DepartmentStationList, context.RadioChannelList, context.SymbolList);

			if (await AddOrEditImportedEntity<AddEditResourceGroupFormInputContract>(contract, ifExist, context, resourceGroupTemplateService, resourceGroupTemplateService))
			{
				resourcesGroupContract.Add(contract);
			}
		}

		/// <summary>
		/// Stored organogram sections get their radio channel, symbol and department by name in
		/// ConnectSectionAbbreviation.
		/// </summary>
		private async Task ProcessSectionAbbreviation(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			var contract = JsonConvert.DeserializeObject<PredefinedOrganogramImportContract>(data);

			var rowUniqueValueContract = contract.GetUniqueValueContract();
			var existingItem = context.UniqueValues.FirstOrDefault(x => x.Equals(rowUniqueValueContract));

			if (existingItem != null)
			{
				if (ifExist != ReactionIfErrorEnum.Overwrite)
				{
					await IncreaseSkippedCount();
					return;
				}

				contract.Id = existingItem.Id;
				await predefinedOrganogramService.Edit(contract);
				await IncreaseUpdatedCount();
			}
			else
			{
				contract.Id = (await predefinedOrganogramService.Add(contract)).Id;
				await IncreaseAddedCount();
			}

			predefinedOrganogramsContract.Add(contract);
		}

		/// <summary>
		/// The group's members are matched to stored layers by name, in the exported order;
		/// members with no stored layer of that name are left out.
		/// </summary>
		private async Task ProcessLayerGroups(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			var importContract = JsonConvert.DeserializeObject<MapPredefinedLayerGroupInputImportContract>(data);
			var layers = await mapPredefinedLayerService.GetAll();

			var contract = new MapPredefinedLayerGroupInputContract
			{
				Name = importContract.Name,
				Members = (importContract.Members ?? new List<MapPredefinedLayerGroupInputImportMember>())
					.Select(member => layers.FirstOrDefault(layer => layer.Name == member.Name))
					.Where(layer => layer != null)
					.Select((layer, index) => new MapPredefinedLayerGroupInputContract.MapPredefinedLayerGroupInputMember { Id = layer.Id, Order = index })
					.ToList()
			};

			await AddOrEditImportedEntity(contract, ifExist, context, mapPredefinedLayerGroupService, mapPredefinedLayerGroupService);
		}

		/// <summary>
		/// Hospitals are landmark objects of the Hospital system type with the predefined hospital
		/// symbol, handled like stations.
		/// </summary>
		private async Task ProcessHospitals(string data, ReactionIfErrorEnum ifExist, CxdfProcessingContext context)
		{
			var contract = JsonConvert.DeserializeObject<LandmarkObjectInputContract>(data);

			contract.SymbolId = hospitalSymbol?.Id;
			contract.LandmarkObjectTypeId = landmarkObjectTypes
				.Where(s => s.SystemType == SystemLandmarkObjectTypeEnum.Hospital)
				.Select(s => s.Id)
				.FirstOrDefault();

			await AddOrEditImportedEntity(contract, ifExist, context, landmarkObjectDataService, landmarkObjectDataService);
		}
	}

	/// <summary>
	/// Working state shared by the detail handlers of one import run.
	/// </summary>
	public class CxdfProcessingContext
	{
		public IList<UniqueValueContract> UniqueValues { get; set; }

		public List<RadioChannelFormInputContract> RadioChannelsToAdd { get; set; }
		public List<SymbolFormInputContract> SymbolsToAdd { get; set; }
		public Dictionary<string, Guid> MonitoringIdWithResourceId { get; set; }
		public List<AddEditResourceContract> ResourcesToAdd { get; set; }
		public List<AddEditResourceGroupFormInputContract> ResourceGroupsToAdd { get; set; }

		/// <summary>
		/// Gets or sets the list of resource types used to classify and organize resources in the system.
		/// </summary>
		public List<ResourceType> ResourceTypeList { get; set; }

		/// <summary>
		/// Gets or sets the list of department stations associated with the current context.
		/// </summary>
		public List<DepartmentStation> DepartmentStationList { get; set; }

		/// <summary>
		/// Gets or sets the list of radio channels available in the system.
		/// </summary>
		public List<RadioChannel> RadioChannelList { get; set; }

		/// <summary>
		/// Gets or sets the list of symbols configured in the system.
		/// </summary>
		public List<Symbol> SymbolList { get; set; }

		public List<LandmarkObjectInputContract> HospitalsToAdd { get; set; }

		public List<LandmarkObjectInputContract> StationsToAdd { get; set; }
	}
}
