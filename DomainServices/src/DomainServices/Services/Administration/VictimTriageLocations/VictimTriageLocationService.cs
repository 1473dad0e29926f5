/*
 * Reads, checks and exports triage location records through a repository, and sends creation and
 * edits through a synchronization subservice that is asked to publish them immediately. Add and
 * Edit each open a shared data context scope for the length of their subservice call. DeleteMany
 * removes the entities with the repository and then publishes one delete event for the whole
 * request. The query helpers build on CreateGetAllQuery or call the repository directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.VictimTriageLocations;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.VictimTriageLocations;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Contracts.Common;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.VictimTriageLocations
{
    /// <summary>
    /// service for working with VictimTriageLocations
    /// </summary>
    public class VictimTriageLocationService : IVictimTriageLocationService
    {
        #region Fields

        private readonly IRepository<VictimTriageLocation> _victimTriageLocationRepository;
        private readonly IVictimTriageLocationSynchronizationSubservice _synchronizationSubservice;
        private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;

        #endregion Fields

        #region Constructors

        public VictimTriageLocationService(IRepository<VictimTriageLocation> victimTriageLocationRepository, IVictimTriageLocationSynchronizationSubservice synchronizationSubservice, IDataContextProvider<DataEntitiesContext> dataContextProvider)
        {
            _victimTriageLocationRepository = victimTriageLocationRepository;
            _synchronizationSubservice = synchronizationSubservice;
            _dataContextProvider = dataContextProvider;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Results are sorted by Name before each entity is projected into a contract. An empty
        /// table gives an empty list.
        /// </summary>
        public List<GetVictimTriageLocationContract> GetAll()
        {
            return _victimTriageLocationRepository.GetAll()
                                            .OrderBy(x => x.Name)
                                            .Select(v => new GetVictimTriageLocationContract(v))
                                            .ToList();
        }

        public bool Any(System.Guid id)
        {
            return _victimTriageLocationRepository.Any(x => x.Id == id);
        }

        /// <summary>
        /// Returns the Id of the first location whose Name equals the given name exactly, or null
        /// when none matches.
        /// </summary>
        public async Task<System.Guid?> GetIdByNameAsync(string name)
        {
            var victimTriageLocation = await _victimTriageLocationRepository.GetFirstOrDefaultAsync(u => u.Name == name);
            return victimTriageLocation?.Id;
        }

        public async Task<AddOperationResultContract> Add(VictimTriageLocationFormInputContract addContract, SynchronizedEntityCreationParams? syncedEntityParams = null)
        {
            // The using block disposes the scope when the block exits, including when the
            // subservice throws, so the scope covers exactly the add call.
            using (_dataContextProvider.CreateSharedDataContextScope())
            {
                // The caller's optional sync params are passed through with publishImmediately set
                // to true.
                var entity = await _synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, publishImmediately: true));
                return new AddOperationResultContract(entity.Id);
            }
        }

        public async Task<OperationResultContract> Edit(VictimTriageLocationFormInputContract editContract, SynchronizedEntityModificationParams? syncedEntityParams = null)
        {
            using (_dataContextProvider.CreateSharedDataContextScope())
            {
                await _synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, publishImmediately: true));
                // Success is reported once Update returns; a failure can only reach the caller as
                // an exception.
                return new OperationResultContract(true);
            }
        }

        public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, System.DateTime? dateDeleted = null)
        {
            // Ids that match no row are simply skipped, while the delete event below still carries
            // the whole requested id list.
            var victimTriageLocations = _victimTriageLocationRepository.GetMany(v => deleteContract.Ids.Contains(v.Id)).ToList();

            _victimTriageLocationRepository.DeleteRange(victimTriageLocations);

            // No event is published when nothing matched. The event's date defaults to the current
            // UTC time, and its SiteId comes from the first matched location only.
            if (victimTriageLocations.Any())
            {
                await _synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? System.DateTime.UtcNow, siteId: victimTriageLocations.First().SiteId);
            }

            // Reports success whether or not any id matched.
            return new OperationResultContract(true);
        }

        public IQueryable<VictimTriageLocation> CreateGetAllQuery()
        {
            return _victimTriageLocationRepository.GetAll();
        }

        public async Task<IList<UniqueValueContract>> GetUniqueValues()
        {
            // Only Id and Name are selected in the untracked query. The contracts are then built
            // in memory, each holding a one-element list with the name.
            var items = await CreateGetAllQuery().AsNoTracking().Select(x => new { x.Id, x.Name }).ToListAsync();

            return items.Select(x => new UniqueValueContract(x.Id, new List<string> { x.Name })).ToList();
        }

        public async Task<bool> DoesOrderExist(int order, System.Guid? excludeId)
        {
			// With excludeId null the Id check is true for every row, so any location with that
			// order counts. Passing an Id lets a location being edited keep its own order.
			return await _victimTriageLocationRepository.AnyAsync(f => f.Order == order && f.Id != excludeId);
        }

        public async Task<IList<VictimTriageLocationFormInputContract>> GetEntitesToExport(List<System.Guid> entityIds = null)
        {
            // A null or empty id list exports every location; otherwise only the listed ids are
            // exported, and unknown ids are ignored.
            var query = CreateGetAllQuery();

            if (entityIds != null && entityIds.Any())
                query = query.Where(s => entityIds.Contains(s.Id));

            return await query.Select(s => new VictimTriageLocationFormInputContract(s)).ToListAsync();
        }

        #endregion Methods
    }
}
