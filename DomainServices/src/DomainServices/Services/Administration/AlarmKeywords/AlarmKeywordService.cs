/*
 * Manages alarm keyword records. Create and edit first check that the name and keyword pair is
 * unique, then hand the write to the synchronization subservice inside a shared data-context
 * scope. Deletes, lookups, grid and form projections and export queries work on the repository
 * directly. CreateGetAllQuery is the common untracked, name-ordered base for the existence check,
 * the unique-value listing and the export. DeleteMany publishes one delete event, and only when at
 * least one matching record was found.
 */
using System.Linq.Expressions;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.AlarmKeywords;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.AlarmKeywords;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.AlarmKeywords;

public class AlarmKeywordService : IAlarmKeywordService
{
    private readonly IRepository<AlarmKeyword> alarmKeywordRepository;
    private readonly IAlarmKeywordSynchronizationSubservice synchronizationSubservice;
    /// <summary>
    /// Used only to open a shared data-context scope around Add and Edit, so the uniqueness query
    /// and the synchronized write both run inside that scope.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

    public AlarmKeywordService(IRepository<AlarmKeyword> alarmKeywordRepository,
        IAlarmKeywordSynchronizationSubservice synchronizationSubservice,
        IDataContextProvider<DataEntitiesContext> dataContextProvider)
    {
        this.alarmKeywordRepository = alarmKeywordRepository;
        this.synchronizationSubservice = synchronizationSubservice;
        this.dataContextProvider = dataContextProvider;
    }

    /// <summary>
    /// A duplicate name and keyword pair makes ValidateIsUniqueAsync throw before the subservice is
    /// called, so nothing is added. On success the result carries the new record's id and an empty
    /// message.
    /// </summary>
    public async Task<AddOperationResultContract> Add(FormAlarmKeywordInputContract contract, SynchronizedEntityCreationParams? syncedEntityParams = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            await ValidateIsUniqueAsync(contract);
            var addedRecord = await synchronizationSubservice.Add(contract, new SynchronizationCreationParams(syncedEntityParams, true));

            return new AddOperationResultContract(addedRecord.Id, true, "");
        }
    }

    /// <summary>
    /// The contract's own Id is passed as the excluded id, so a record that keeps its name and
    /// keyword does not count as a duplicate of itself.
    /// </summary>
    public async Task<OperationResultContract> Edit(FormAlarmKeywordInputContract contract, SynchronizedEntityModificationParams? syncedEntityParams = null)
    {
        using (dataContextProvider.CreateSharedDataContextScope())
        {
            await ValidateIsUniqueAsync(contract);
            await synchronizationSubservice.Update(contract, new SynchronizationModificationParams(syncedEntityParams, true));
            return new OperationResultContract(true, "");
        }
    }

    public bool Any(Guid id)
    {
        return alarmKeywordRepository.Any(x => x.Id == id);
    }

    /// <summary>
    /// Deletes through the repository only; unlike DeleteMany, no delete event goes to the
    /// synchronization subservice.
    /// </summary>
    public OperationResultContract DeleteSingle(Guid id)
    {
        var alarmKeyword = alarmKeywordRepository.GetSingleById(id);
        alarmKeywordRepository.Delete(alarmKeyword);

        return new OperationResultContract(true, "");
    }

    /// <summary>
    /// Requested ids with no matching record are skipped without error. When dateDeleted is
    /// omitted, the event is stamped with the current UTC time.
    /// </summary>
    public async Task<OperationResultContract> DeleteMany(DeleteAlarmKeywordsContract deleteAlarmKeywordsContract, DateTime? dateDeleted = null)
    {
        var alarmKeywords = alarmKeywordRepository.GetMany(x => deleteAlarmKeywordsContract.Ids.Contains(x.Id)).ToList();

        await alarmKeywordRepository.DeleteRangeAsync(alarmKeywords);

        if (alarmKeywords.Any())
        {
            // The single event uses the SiteId of the first record found for every deleted record.
            await synchronizationSubservice.PublishDeleteEvent(deleteAlarmKeywordsContract, dateDeleted ?? DateTime.UtcNow, alarmKeywords.First().SiteId);
        }
        // The first list follows the order of the loaded records. The second keeps the request's
        // order and any repeated ids. If the request is [A, B, C] and only A and C exist, both
        // lists hold A and C, and B is absent.
        return new DeleteManyOperationResultContract(true, alarmKeywords.Select(a => a.Id).ToList(), deleteAlarmKeywordsContract.Ids.Where(a => alarmKeywords.Select(b => b.Id).Contains(a)).ToList());
    }

    public List<GridAlarmKeywordContract> GetMany()
    {
        // A MissionType of zero or less is shown as null, not as an enum contract.
        return alarmKeywordRepository.GetAll().OrderBy(x => x.Keyword)
            .Select(x => new GridAlarmKeywordContract
            {
                Id = x.Id,
                Name = x.Name,
                Keyword = x.Keyword,
                MissionType = x.MissionType > 0 ? new EnumContract<MissionTypeEnum>(x.MissionType) : null,
                ImportAsRegularMission = x.ImportAsRegularMission,
            }).ToList();
    }

    public async Task<Guid?> GetIdByNameAsync(string name)
    {
        var alarmKeyword = await alarmKeywordRepository.GetFirstOrDefaultAsync(u => u.Name == name);

        return alarmKeyword?.Id;
    }

    /// <summary>
    /// Fills only Id, Name and Keyword; every other grid field keeps its default value.
    /// </summary>
    public GridAlarmKeywordContract GetSingle(Guid id)
    {
        var entity = alarmKeywordRepository.GetSingleById(id);
        return new GridAlarmKeywordContract
        {
            Id = entity.Id,
            Name = entity.Name,
            Keyword = entity.Keyword,
        };
    }

    public FormAlarmKeywordContract GetSingleForm(Guid id)
    {
        var entity = alarmKeywordRepository.GetSingleById(id);
        return new FormAlarmKeywordContract
        {
            Id = entity.Id,
            Name = entity.Name,
            Keyword = entity.Keyword,
            MissionType = entity.MissionType,
            ShowInELS = entity.ShowInELS,
            ImportAsRegularMission = entity.ImportAsRegularMission,
            IsLifeInDanger = entity.IsLifeInDanger,
        };
    }

    /// <summary>
    /// Returns null when no record has the default name.
    /// </summary>
    public async Task<Guid?> GetDefaultForImport()
    {
        var entity = await alarmKeywordRepository.GetFirstOrDefaultAsync(a => a.Name == Consts.DefaultName);

        return entity?.Id;
    }

    public AlarmkeywordGetFormContract GetForm()
    {
        return new AlarmkeywordGetFormContract
        {
            MissionTypes = EnumHelper.GetEnumContractList<MissionTypeEnum>(),
        };
    }

    /// <summary>
    /// Untracked and ordered by Name; callers add their own filters and projections on top of this
    /// query.
    /// </summary>
    public IQueryable<AlarmKeyword> CreateGetAllQuery()
    {
        return alarmKeywordRepository.GetAll().AsNoTracking().OrderBy(b => b.Name);
    }

    /// <summary>
    /// The error is attached to the Name member, but the message receives both the name and the
    /// keyword.
    /// </summary>
    private async Task ValidateIsUniqueAsync(FormAlarmKeywordInputContract inputContract)
    {
        if (await Exists(inputContract.Name, inputContract.Keyword, inputContract.Id))
        {
            throw new ValidationErrorException(
                new ValidationError
                {
                    MemberName = nameof(FormAlarmKeywordInputContract.Name),
                    ClientMessage = new TranslatedClientMessage("AlarmKeyword_NameAndKeyword_AlreadyExistsInfo",
                        new Dictionary<string, string>
                        {
                            { nameof(FormAlarmKeywordInputContract.Name), inputContract.Name },
                            { nameof(FormAlarmKeywordInputContract.Keyword), inputContract.Keyword },
                        })
                });
        }
    }

    /// <summary>
    /// Matches only when name and keyword are both equal; the same name with a different keyword
    /// passes.
    /// </summary>
    public async Task<bool> Exists(string name, string keyword, Guid? excludedId)
    {
        return await CreateGetAllQuery().AsNoTracking().AnyAsync(x => x.Name == name && x.Keyword == keyword && x.Id != excludedId);
    }

    /// <summary>
    /// Only four columns are read from the database. Each result then lists Name, Keyword and
    /// ExternalId as the values to compare.
    /// </summary>
    public async Task<IList<UniqueValueContract>> GetUniqueValues()
    {
        var entities = await CreateGetAllQuery().AsNoTracking()
            .Select(x => new
            {
                x.Id,
                x.Name,
                x.Keyword,
                x.ExternalId,
            })
            .ToListAsync();
        return entities.Select(x => new UniqueValueContract(x.Id, x.ExternalId, new List<string> { x.Name, x.Keyword, x.ExternalId })).ToList();
    }

    /// <summary>
    /// A null or empty id list exports every record; otherwise only the listed ids are exported, in
    /// name order either way.
    /// </summary>
    public async Task<IList<FormAlarmKeywordInputContract>> GetEntitesToExport(List<Guid>? entityIds = null)
    {
        var query = CreateGetAllQuery();

        if (entityIds is not null && entityIds.Any())
        {
            query = query.Where(s => entityIds.Contains(s.Id));
        }

        return await query.Select(s => new FormAlarmKeywordInputContract(s)).ToListAsync();
    }
}
