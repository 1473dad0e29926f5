using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Contracts.Administration.CxdfExport;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.ResourcesGroups;
using DomainServices.Contracts.Administration.Symbols;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Interfaces.Administration.CxdfImport;
using Microsoft.EntityFrameworkCore;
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
		public async Task<List<(Guid, ResourceServicesEnum, string)>> GetResourceWithSameName(ResourceGroupImportContract contract)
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
