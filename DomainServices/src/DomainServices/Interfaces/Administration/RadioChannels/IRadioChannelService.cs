/*
 * Declares the service for radio channels. It combines the shared import, export, uniqueness, add,
 * edit and synchronized contracts with full and compact lists, forms, lookups by name and id, bulk
 * adding and speed-dial updates.
 */
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.RadioChannels;

public interface IRadioChannelService : IImportableEntityService<RadioChannelFormInputContract>, IUniqueEntityService, 
    IAddableEntityService<RadioChannelFormInputContract>,
    IEditableEntityService<RadioChannelFormInputContract>,
    ISynchronizedAdministrativeEntityService<RadioChannelFormInputContract, RadioChannelFormInputContract, ListIdsContract>,
    IExportableEntityService<RadioChannelFormInputContract>
{
    /// <summary>
    /// The list, compact list, form and Any members are synchronous; the rest return Tasks.
    /// </summary>
    List<GetRadioChannelContract> GetAll();

    List<GetCompactRadioChannelContract> GetAllCompact();

    RadioChannelFormContract GetForm();

    bool Any(Guid id);

    RadioChannelFormContract GetEditForm(Guid id);

    Task<GetRadioChannelContract?> GetByChannelName(string channelName);

    Task<Guid?> GetDefaultForImport();

    /// <summary>
    /// Adds a batch in one call and returns a list of Guids; the sync parameters are optional.
    /// </summary>
    Task<List<Guid>> AddRange(List<RadioChannelFormInputContract> addContracts, SynchronizedEntityCreationParams? syncedEntityParams = null);

	Task<bool> Exists(string name, Guid? excludedId);

    Task<Guid?> GetIdByNameAsync(string s);
    /// <summary>
    /// Takes a compact channel contract and returns a nullable one.
    /// </summary>
    Task<GetCompactRadioChannelContract?> EditSpeedDialWhenChanged(GetCompactRadioChannelContract radioChannel);
}
