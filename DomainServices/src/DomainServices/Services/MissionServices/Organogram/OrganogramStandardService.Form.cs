/*
 * Gathers the choice lists for the standard organogram area form: abbreviations matching the
 * requested area type, leaders, radio channels, departments without a delete date, and a channel
 * list built from the current mission's top-level areas. With an id, it also loads that area with
 * its symbol and mission, its resources and whether it has live children. Without an id, it
 * returns an empty form that uses the sector symbol template. The lookups run one after another
 * through the injected repositories and services.
 */
using static Common.Consts;
using Common.Enums.EntityEnums;
using Common.Extensions;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Interfaces.Mission.Organogram;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.MissionServices.Organogram;

internal partial class OrganogramStandardService : BaseOrganogramService<OrganogramArea>, IOrganogramStandardService, IOrganogramService<OrganogramArea>
{
	public async Task<GetOrganogramFormContract> GetOrganogramStandardForm(Guid? id, OrganogramAreaTypeEnum? organogramAreaType)
	{
		var userSession = await userSessionManager.GetCurrentUserSession();
		// The abbreviation type is a bit set, so an abbreviation matches when the Sector or
		// Staging bit is set; one with both bits set appears for both area types. Subsector and
		// Subitem reuse the Sector bit, and a null or any other type gives an empty list.
		var abbreviations = organogramAreaType switch
		{
			OrganogramAreaTypeEnum.Sector => await organogramAbbreviationsRepository.GetMany(x => (x.OrganogramAbbreviationType & (int)OrganogramAbbreviationTypeEnum.Sector) != 0, nameof(OrganogramAbbreviation.RadioChannel)).OrderBy(x => x.Abbreviation).Select(x => CreateAbbreviationContract(x)).ToListAsync(),
			OrganogramAreaTypeEnum.Staging => await organogramAbbreviationsRepository.GetMany(x => (x.OrganogramAbbreviationType & (int)OrganogramAbbreviationTypeEnum.Staging) != 0, nameof(OrganogramAbbreviation.RadioChannel)).OrderBy(x => x.Abbreviation).Select(x => CreateAbbreviationContract(x)).ToListAsync(),
			OrganogramAreaTypeEnum.Subsector or OrganogramAreaTypeEnum.Subitem => await organogramAbbreviationsRepository.GetMany(x => (x.OrganogramAbbreviationType & (int)OrganogramAbbreviationTypeEnum.Sector) != 0, nameof(OrganogramAbbreviation.RadioChannel)).OrderBy(x => x.Abbreviation).Select(x => CreateAbbreviationContract(x)).ToListAsync(),
			_ => []
		};

		// This re-sorts by the contract's Text. OrderBy is stable, so entries with equal Text keep
		// the Abbreviation order from the query.
		var orderedAbbreviations = abbreviations.OrderBy(x => x.Text).ToList();
		var leaders = await GetOrganogramFormLeaders();

		var radioChannels = radioChannelService.GetAllCompact();

		var departments = await departmentStationsRepository.GetMany(d => d.DeleteDate == null)
			.OrderBy(o => o.Name)
			.Select(d => new GetOrganogramFormDepartmentContract
			{
				DepartmentId = d.Id,
				Name = d.Name,
				Abbreviation = d.Abbreviation
			})
			.ToListAsync();

		var missionRadioChannels = new List<GetOrganogramAreaRadioChannelContract>();

		// With no current mission, the mission channel list stays empty rather than null.
		if (userSession.CurrentMissionId.HasValue)
		{
			var alreadyDefinedAreaList = await organogramAreasRepository.GetAll().Where(area => area.MissionId == userSession.CurrentMissionId && area.ParentAreaId == null).ToListAsync();
			missionRadioChannels = ListRadioChannelsOfOgranogramAreas(alreadyDefinedAreaList);
		}

		if (id.HasValue)
		{
			// Areas with a delete date are filtered out. The include paths load the symbol and the
			// mission's organogram areas that the contract constructor reads.
			var organogramArea = await organogramAreasRepository.GetSingleAsync(a => a.DeleteDate == null && a.Id == id.Value,
				new[]
				{
					nameof(OrganogramArea.Symbol),
					nameof(OrganogramArea.Mission),
					$"{nameof(OrganogramArea.Mission)}.{nameof(Mission.MissionAsOrganogramArea)}",
					$"{nameof(Mission.MissionAsOrganogramArea)}.{nameof(Mission.OrganogramAreas)}"
				});

			// Actual counts fall back to the resource's nominal counts when unset. For example, a
			// null ActualStaffCount with a NominalStaffCount of 12 yields 12.
			var resources = await missionResourcesRepository.GetMany(d => d.OrganogramAreaId == id).Select(x => new GetOrganogramFormResourceContract
			{
				Id = x.Id,
				Name = x.Name,
				IsOrganogramLeadingResource = x.IsOrganogramAreaLeadingResource,
				ActualGroupLeaderCount = x.ActualGroupLeaderCount ?? x.Resource.NominalGroupLeaderCount,
				ActualResourceLeaderCount = x.ActualResourceLeaderCount ?? x.Resource.NominalResourceLeaderCount,
				ActualStaffCount = x.ActualStaffCount ?? x.Resource.NominalStaffCount
			}).ToListAsync();

			var contract = new GetOrganogramStandardFormContract(organogramArea)
			{
				Abbreviations = orderedAbbreviations,
				Leaders = leaders,
				MissionRadioChannels = missionRadioChannels,
				RadioChannels = radioChannels,
				Departments = departments,
				ResourcesList = resources
			};

			// An area without its own symbol gets the sector template symbol, so the edit form
			// still has one to show.
			if (!organogramArea.SymbolId.HasValue)
			{
				contract.Symbol = new SymbolContract(await symbolsRepository.GetSingleByIdAsync(SymbolsIds.SectorSymbolTemplateId));
			}

			// Only children without a delete date count.
			contract.HasChildren = await organogramAreasRepository.GetMany(x => x.ParentAreaId == id.Value && x.DeleteDate == null).AnyAsync();

			return contract;
		}

		// A new area starts with no resources and with the sector template symbol.
		var symbol = await symbolsRepository.GetSingleByIdAsync(SymbolsIds.SectorSymbolTemplateId);

		return new GetOrganogramStandardFormContract
		{
			Abbreviations = orderedAbbreviations,
			Leaders = leaders,
			MissionRadioChannels = missionRadioChannels,
			RadioChannels = radioChannels,
			Departments = departments,
			ResourcesList = [],
			Symbol = new SymbolContract(symbol)
		};
	}
}
