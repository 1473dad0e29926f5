/*
 * Lists, shows, adds, edits, deletes and exports predefined organogram abbreviations stored as
 * OrganogramAbbreviation entities. Reads query the repository and map rows into contracts, turning
 * the OrganogramAbbreviationType bit flags into the CanBeSector, CanBeStaging and CanBeLeader
 * booleans. Add and Edit open a shared data context scope, first pass the chosen radio channel to
 * the radio channel service's speed dial update, and then write through the synchronization
 * subservice. Deletes remove rows through the repository and then publish a delete event.
 * GetByIdAsync reuses GetForm for its lookup lists and to pick the selected radio channel.
 */
using Common;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Administration.PredefinedOrganogram;
using DomainServices.Contracts.Import;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.PredefinedOrganogram;
using DomainServices.Interfaces.Administration.RadioChannels;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Services.Administration.PredefinedOrganogram;

public class PredefinedOrganogramService : IPredefinedOrganogramService
{
  private readonly IRepository<OrganogramAbbreviation> orgAbbrevRepo;
  private readonly IRepository<RadioChannel> radioChannelRepo;
  private readonly IRepository<DepartmentStation> departmentStationRepository;
  private readonly IOrganogramAbbreviationSynchronizationSubservice synchronizationSubservice;
  private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
  private readonly IRadioChannelService radioChannelService;

  /// <summary>
  /// The data context provider is used only to open the shared scopes in Add and Edit.
  /// </summary>
  public PredefinedOrganogramService(IRepository<OrganogramAbbreviation> orgAbbrevRepo, IRepository<RadioChannel> radioChannelRepo, IOrganogramAbbreviationSynchronizationSubservice synchronizationSubservice, IDataContextProvider<DataEntitiesContext> dataContextProvider, IRepository<DepartmentStation> departmentStationRepository, IRadioChannelService radioChannelService)
  {
    this.orgAbbrevRepo = orgAbbrevRepo;
    this.radioChannelRepo = radioChannelRepo;
    this.synchronizationSubservice = synchronizationSubservice;
    this.dataContextProvider = dataContextProvider;
    this.departmentStationRepository = departmentStationRepository;
    this.radioChannelService = radioChannelService;
  }

  public async Task<IList<PredefinedOrganogramGetAllContract>> GetAll()
  {
    var query = orgAbbrevRepo.GetAll().OrderBy(x => x.Name);

    return await query
      .Select(x => new PredefinedOrganogramGetAllContract()
      {
        Abbreviation = x.Abbreviation,
        Id = x.Id,
        Name = x.Name,
        SymbolId = x.SymbolId,
        SymbolImage = x.Symbol == null ? null : x.Symbol.Image,
        RadioChannel = CreateRadioChannelString(x.RadioChannel.Name, x.RadioChannel.Description),
        SymbolLabel = x.SymbolLabel,
        OrganogramAbbreviationType = x.OrganogramAbbreviationType,
        CanBeSector = (x.OrganogramAbbreviationType & (int)OrganogramAbbreviationTypeEnum.Sector) != 0,
        CanBeStaging = (x.OrganogramAbbreviationType & (int)OrganogramAbbreviationTypeEnum.Staging) != 0,
        CanBeLeader = (x.OrganogramAbbreviationType & (int)OrganogramAbbreviationTypeEnum.Leader) != 0
      }).ToListAsync();
  }

  public async Task<PredefinedOrganogramGetFormContract> GetForm()
  {
    // This list is kept whole, so GetByIdAsync can later search it with Find.
    var radioChannels = radioChannelService.GetAllCompact();

    var departments = (await departmentStationRepository.GetAll().Select(x => new AbbreviatedNamedItemContract(x))
      .ToListAsync());

    return new PredefinedOrganogramGetFormContract
    {
      RadioChannels = radioChannels,
      DepartmentStations = ListHelper.InsertEmptyItem(departments).ToList(),
    };
  }

  public async Task<OperationResultContract> DeleteMany(PredefinedOrganogramDeleteContract deleteContract, DateTime? dateDeleted = null)
  {
    // Ids with no matching row are skipped, so the delete removes only what exists.
    var areas = orgAbbrevRepo.GetMany(x => deleteContract.Ids.Contains(x.Id)).ToList();

    await orgAbbrevRepo.DeleteRangeAsync(areas);

    // The event goes out only if something was deleted. It carries the SiteId of the first entity
    // for the whole batch, and the current UTC time unless the caller passes a date.
    if (areas.Any()) await synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow, areas.First().SiteId);

    // Success is returned even when no id matched.
    return new OperationResultContract(true, "");

  }
  
  public async Task<AddOperationResultContract> Add(PredefinedOrganogramAddContract addContract, SynchronizedEntityCreationParams syncedEntityParams = null)
  {
    // Both the speed dial update and the synchronized add run inside this scope, so they share one
    // data context.
    using (dataContextProvider.CreateSharedDataContextScope())
    {
      // The check runs before any write. It throws instead of returning a failed result, so
      // callers must be ready to catch the exception.
      if (!addContract.CanBeLeader && !addContract.CanBeSector && !addContract.CanBeStaging)
      {
        throw new InvalidOperationException("At least one of Sector/Staging/Sector leader must be set to true");
      }

      await radioChannelService.EditSpeedDialWhenChanged(addContract.RadioChannel);

      var created = await synchronizationSubservice.Add(addContract,
        new SynchronizationCreationParams(syncedEntityParams, true));

      return new AddOperationResultContract(created.Id, true, "");
    }
  }

  public async Task<PredefinedOrganogramGetContract> GetByIdAsync(Guid id)
  {
    // Symbol and RadioChannel are loaded with the entity, because the null checks below read them.
    var predefinedOrganogram =
      await orgAbbrevRepo.GetSingleByIdAsync(id, nameof(OrganogramAbbreviation.Symbol), nameof(OrganogramAbbreviation.RadioChannel));

    // The full radio channel and department lists are loaded here, just as the edit form gets
    // them.
    var form = await GetForm();

    var contract = new PredefinedOrganogramGetContract()
    {
      Abbreviation = predefinedOrganogram.Abbreviation,
      Email = predefinedOrganogram.Email,
      Fax = predefinedOrganogram.Fax,
      Id = predefinedOrganogram.Id,
      Information = predefinedOrganogram.Information,
      MobilePhone = predefinedOrganogram.MobilePhoneNumber,
      Name = predefinedOrganogram.Name,
      Phone = predefinedOrganogram.PhoneNumber,
      RadioCall = predefinedOrganogram.RadioCall,
      SectorLeadingChannel = predefinedOrganogram.SectorLeadingChannel,
      StagingLeadingChannel = predefinedOrganogram.StagingLeadingChannel,
      CanBeSector = (predefinedOrganogram.OrganogramAbbreviationType & (int)OrganogramAbbreviationTypeEnum.Sector) != 0,
      CanBeStaging = (predefinedOrganogram.OrganogramAbbreviationType & (int)OrganogramAbbreviationTypeEnum.Staging) != 0,
      CanBeLeader = (predefinedOrganogram.OrganogramAbbreviationType & (int)OrganogramAbbreviationTypeEnum.Leader) != 0,
      RadioChannels = form.RadioChannels,
      SymbolLabel = predefinedOrganogram.SymbolLabel,
      DepartamentStationId = predefinedOrganogram.DepartmentStationId,
      DepartmentStations = form.DepartmentStations,
    };

    if (predefinedOrganogram.Symbol != null)
      contract.Symbol = new SymbolContract(predefinedOrganogram.Symbol);

    // The channel is taken from the compact form list by RadioChannelId, not from the loaded
    // entity, so it is the same object as one in RadioChannels. Find gives null if that id is
    // missing from the list.
    if (predefinedOrganogram.RadioChannel != null)
      contract.RadioChannel = form.RadioChannels.Find(channel => channel.Id == predefinedOrganogram.RadioChannelId);

    return contract;
  }

  public async Task<OperationResultContract> Edit(PredefinedOrganogramEditContract editContract, SynchronizedEntityModificationParams syncedEntityParams = null)
  {
    using (dataContextProvider.CreateSharedDataContextScope())
    {
      await radioChannelService.EditSpeedDialWhenChanged(editContract.RadioChannel);

      await synchronizationSubservice.Update(editContract,
        new SynchronizationModificationParams(syncedEntityParams, true));

      return new OperationResultContract(true, "");
    }
  }

  /// <summary>
  /// Examples: ("A", "B") gives "A: B", ("A", "") gives "A", and (null, "B") gives an empty string,
  /// because a missing name hides the description.
  /// </summary>
  private static string CreateRadioChannelString(string name, string desc)
  {
    if (string.IsNullOrEmpty(name))
    {
      return string.Empty;
    }
    if (string.IsNullOrEmpty(desc))
    {
      return name;
    }

    return name + ": " + desc;
  }

  /// <summary>
  /// This is the name-ordered base query that GetUniqueValues and GetEntitesToExport build on.
  /// </summary>
  public IQueryable<OrganogramAbbreviation> CreateGetAllQuery()
  {
    return orgAbbrevRepo.GetAll().OrderBy(b => b.Name);
  }

  public async Task<IList<UniqueValueContract>> GetUniqueValues()
  {
    // Only Id and Name are read, without tracking. Each UniqueValueContract is then built in
    // memory with a one-item list holding the name.
    var sectors = (await CreateGetAllQuery().AsNoTracking()
      .Select(x => new {x.Id, x.Name})
      .ToListAsync()).Select(x => new UniqueValueContract(x.Id, new List<string>() { x.Name }))
      .ToList();

    return sectors;
  }

  public async Task<IList<PredefinedOrganogramImportContract>> GetEntitesToExport(List<Guid> entityIds = null)
  {
    var query = CreateGetAllQuery();
    // A null or empty id list means every abbreviation is exported.
    if (entityIds != null && entityIds.Any()) query = query.Where(s => entityIds.Contains(s.Id));
    
    // Symbol, RadioChannel and DepartmentStation are named for inclusion. Each entity is then
    // passed whole to the import contract constructor.
    return await query
      .Include(o => o.Symbol)
      .Include(o => o.RadioChannel)
      .Include(o => o.DepartmentStation)
      .Select(s => new PredefinedOrganogramImportContract(s))
      .ToListAsync();
  }
}
