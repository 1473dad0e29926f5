/*
 * Manages radio channels: adding, editing, deleting, listing, building forms, checking name
 * uniqueness and exporting. Add, AddRange and Edit each open a shared data context scope, check
 * that names are unique, and then pass the write to the synchronization subservice. DeleteMany
 * instead deletes through the repository and then publishes one delete event. Reads go through the
 * repository, and most list queries start from CreateGetAllQuery, which orders by Name. Batch
 * checks run in two passes: first within the batch itself, then against unique values loaded once
 * from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.RadioChannels;
using DomainServices.Interfaces.Synchronization.Administration;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.RadioChannels;

internal class RadioChannelService : IRadioChannelService
{
    private readonly IRepository<RadioChannel> radioChannelRepository;
    private readonly IRadioChannelSynchronizationSubservice synchronizationSubservice;
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

    public RadioChannelService(IRepository<RadioChannel> radioChannelRepository,
        IRadioChannelSynchronizationSubservice synchronizationSubservice,
        IDataContextProvider<DataEntitiesContext> dataContextProvider)
    {
        this.radioChannelRepository = radioChannelRepository;
        this.synchronizationSubservice = synchronizationSubservice;
        this.dataContextProvider = dataContextProvider;
    }

    public async Task<AddOperationResultContract> Add(RadioChannelFormInputContract addContract, SynchronizedEntityCreationParams syncedEntityParams = null)
    {
        // The scope is opened before validation so the uniqueness check and the add run inside the
        // same using block; it is disposed even when validation throws.
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            await ValidateIsUniqueAsync(addContract);

            RadioChannel addedRadioChannel = await synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));
            return new AddOperationResultContract(addedRadioChannel.Id);
        }
    }

        public bool Any(Guid id)
        {
            return radioChannelRepository.Any(x => x.Id == id);
        }

        public async Task<List<Guid>> AddRange(List<RadioChannelFormInputContract> addContracts, SynchronizedEntityCreationParams syncedEntityParams = null)
        {
    using (dataContextProvider.CreateSharedDataContextScope())
    {
        // The whole batch is checked before anything is written, so one bad row means no channel
        // in the list is added.
        await ValidateIsUniqueAsync(addContracts);

        IList<RadioChannel> addedRadioChannels = await synchronizationSubservice.AddRange(addContracts, new SynchronizationCreationParams(syncedEntityParams, true));
        return addedRadioChannels.Select(s => s.Id).ToList();
    }
}

/// <summary>
/// Ids that match no channel are skipped silently, and the result is always success; an empty or
/// fully unmatched list deletes nothing and publishes no event.
/// </summary>
public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
{
    List<RadioChannel> radioChannels = radioChannelRepository.GetMany(e => deleteContract.Ids.Contains(e.Id)).ToList();
    await radioChannelRepository.DeleteRangeAsync(radioChannels);

    if (radioChannels.Any())
    {
        // One event covers the whole request, with the full id list and the SiteId of the first
        // loaded channel; if no date was given, the current UTC time is used.
        await synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow, radioChannels.First().SiteId);
    }

    return new OperationResultContract(true);
}

public async Task<OperationResultContract> Edit(RadioChannelFormInputContract editContract, SynchronizedEntityModificationParams syncedEntityParams = null)
{
    using (dataContextProvider.CreateSharedDataContextScope())
    {
        // The single-item check excludes the contract's own Id, so saving a channel under its
        // current name does not count as a duplicate.
        await ValidateIsUniqueAsync(editContract);

        await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));

        return new OperationResultContract(true);
    }
}

        public async Task<GetCompactRadioChannelContract> EditSpeedDialWhenChanged(GetCompactRadioChannelContract radioChannel)
        {
            // A null contract skips the lookup and is returned as null.
            if (radioChannel?.Id != null)
            {
                RadioChannel editingObject = await radioChannelRepository
                .GetFirstOrDefaultAsync(channel => channel.Id == radioChannel.Id);

                // The repository update is called only when SpeedDial actually differs; otherwise
                // nothing is written.
                if (editingObject.SpeedDial != radioChannel.SpeedDial)
                {
                    editingObject.SpeedDial = radioChannel.SpeedDial;
                    await radioChannelRepository.UpdateAsync(editingObject);
                }
            }

            // The caller gets back the same contract instance it passed in.
            return radioChannel;
        }

        public List<GetRadioChannelContract> GetAll()
        {
            return radioChannelRepository
                .GetAll()
                .OrderBy(x => x.Name)
                .Select(p => new GetRadioChannelContract(p))
                .ToList();
        }

        /// <summary>
        /// Uses the name-ordered query, so compact results come back sorted by Name like GetAll.
        /// </summary>
        public List<GetCompactRadioChannelContract> GetAllCompact()
        {
            IQueryable<RadioChannel> query = CreateGetAllQuery();

            return query.Select(radioChannel => new GetCompactRadioChannelContract(radioChannel))
                .ToList();
        }

    public RadioChannelFormContract GetEditForm(Guid id)
    {
            // GetNotFoundMessage is passed in so the lookup can build the message text for a
            // missing id.
            RadioChannel radioChannel = radioChannelRepository.GetSingleById(id, GetNotFoundMessage);
            RadioChannelFormContract form = new()
            {
                RadioChannelTypes = GetRadioChannelTypeContracts(),
                RadioChannel = new GetRadioChannelContract(radioChannel)
            };

            return form;
        }

    /// <summary>
    /// Unlike GetEditForm, this loads no channel; it only supplies the list of channel types for a
    /// blank form.
    /// </summary>
    public RadioChannelFormContract GetForm()
    {
        RadioChannelFormContract form = new() { RadioChannelTypes = GetRadioChannelTypeContracts() };

        return form;
    }

    private List<RadioChannelTypeContract> GetRadioChannelTypeContracts()
    {
        return RadioChannelTypeEnumHelper.GetRadioChannelTypes()
            .Select(type => new RadioChannelTypeContract(type))
            .ToList();
    }

    private string GetNotFoundMessage(Guid id)
    {
        return $"Radio channel with id of {id} could not be found";
    }

    /// <summary>
    /// Shared by GetAllCompact, Exists and GetUniqueValues, so all of them see channels ordered by
    /// Name.
    /// </summary>
    public IQueryable<RadioChannel> CreateGetAllQuery()
    {
        return radioChannelRepository.GetAll().OrderBy(b => b.Name);
    }

    /// <summary>
    /// For a new channel whose Id is null, any existing channel with the same name counts as a
    /// conflict; the name is passed as the "Name" placeholder of the message.
    /// </summary>
    private async Task ValidateIsUniqueAsync(RadioChannelFormInputContract inputContract)
    {
        if (await Exists(inputContract.Name, inputContract.Id))
        {
            throw new ValidationErrorException(new ValidationError
            {
                MemberName = nameof(inputContract.Name),
                ClientMessage = new TranslatedClientMessage("RadionChannel_Name_AlreadyExistsInfo", new Dictionary<string, string>
                {
                    { "Name", inputContract.Name }
                })
            });
        }
    }

    private async Task ValidateIsUniqueAsync(IEnumerable<RadioChannelFormInputContract> inputContracts)
    {
        // The counter is bumped inside the Select lambda, so ToArray is needed to fix each item's
        // RowNumber (0, 1, 2, ...); if the sequence were enumerated again, the numbers would keep
        // climbing.
        int rowNumber = 0;
        var items = inputContracts
            .Select(inputContract => new
            {
                InputContract = inputContract,
                RowNumber = rowNumber++,
                UniqueValueContract = inputContract.GetUniqueValueContract()
            }).ToArray();

        // Cross join of the batch with itself: every ordered pair of different rows whose unique
        // values are Equal is a duplicate. For inputs A, B, A, rows 0 and 2 pair up, so the batch
        // is rejected before the database is queried.
        var duplicatedItems = items
            .SelectMany(itemA => items, (itemA, itemB) => new { itemA, itemB })
            .Where(a => a.itemA.RowNumber != a.itemB.RowNumber && a.itemA.UniqueValueContract.Equals(a.itemB.UniqueValueContract))
            .Select(a => new { a.itemA, a.itemB });

        if (duplicatedItems.Any())
        {
            throw new ValidationErrorException(new ValidationError
            {
                MemberName = nameof(RadioChannel.Name),
                ClientMessage = new TranslatedClientMessage("RadioChannel_Name_ShouldBeUnique")
            });
        }

        // The database values are loaded once and compared in memory, instead of running one query
        // per input row.
        IList<UniqueValueContract> uniqueValuesFromDatabase = await GetUniqueValues();

        foreach (var item in items)
        {
            // A database row with the same Id as the input is the channel being re-saved, so it is
            // ignored; the first matching input throws with its own name in the message.
            bool anyUniqueValueThatAlreadyExistsInDatabase = uniqueValuesFromDatabase.Any(uniqueValueFromDatabase => uniqueValueFromDatabase.Id != item.InputContract.Id
                                                                                                                      && uniqueValueFromDatabase.Equals(item.UniqueValueContract));

            if (anyUniqueValueThatAlreadyExistsInDatabase)
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = nameof(RadioChannel.Name),
                    ClientMessage = new TranslatedClientMessage("RadionChannel_Name_AlreadyExistsInfo", new Dictionary<string, string>
                    {
                        { "Name", item.InputContract.Name }
                    })
                });
            }
        }
    }

    /// <summary>
    /// AsNoTracking keeps this read-only check from attaching entities; if excludedId is null, no
    /// row is excluded.
    /// </summary>
    public async Task<bool> Exists(string name, Guid? excludedId)
    {
        return await CreateGetAllQuery().AsNoTracking()
            .AnyAsync(x => x.Name == name
                           && x.Id != excludedId);
    }

    /// <summary>
    /// Returns null when no channel has that name; if several do, the repository picks one.
    /// </summary>
    public async Task<Guid?> GetIdByNameAsync(string name)
    {
        RadioChannel radioChannel = await radioChannelRepository.GetFirstOrDefaultAsync(u => u.Name == name);

        return radioChannel?.Id;
    }

    /// <summary>
    /// Looks for the channel whose name equals Consts.DefaultName and returns null when there is
    /// none.
    /// </summary>
    public async Task<Guid?> GetDefaultForImport()
    {
        RadioChannel radioChannel = await radioChannelRepository.GetFirstOrDefaultAsync(a => a.Name == Consts.DefaultName);

        return radioChannel?.Id;
    }

    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        // The query projects only Id, ExternalId and Name; the contracts are built in memory after
        // ToListAsync, each with Name as its only unique string.
        var values = await CreateGetAllQuery().AsNoTracking()
            .Select(x => new
            {
                x.Id,
                x.ExternalId,
                x.Name,
            })
            .ToListAsync();

        return values.Select(x => new UniqueValueContract(x.Id, x.ExternalId, new List<string> { x.Name })).ToList();
    }

    public async Task<GetRadioChannelContract> GetByChannelName(string channelName)
    {
        // No ordering is applied, so with duplicate names the returned channel is whichever the
        // query yields first; null when none match.
        RadioChannel radioChannel = await radioChannelRepository.GetMany(s => s.Name == channelName).FirstOrDefaultAsync();
        return radioChannel != null ? new GetRadioChannelContract(radioChannel) : null;
    }

    public async Task<IList<RadioChannelFormInputContract>> GetEntitesToExport(List<Guid> entityIds = null)
    {
        // Starts from GetAll rather than CreateGetAllQuery, so the export is not ordered by name.
        IQueryable<RadioChannel> query = radioChannelRepository.GetAll();

        // A null or empty id list means every channel is exported.
        if (entityIds != null && entityIds.Any())
            query = query.Where(s => entityIds.Contains(s.Id));

        return await query.Select(s => new RadioChannelFormInputContract(s)).ToListAsync();
    }
}
