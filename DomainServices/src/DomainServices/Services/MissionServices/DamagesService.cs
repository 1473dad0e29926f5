/*
 * Stores mission damage records and, after each write, sends the change to three side channels in
 * a fixed order: a synchronization event, the map marker, and a client notification. Each write
 * method first opens a shared data context scope, which is held until the method returns. Deletion
 * is soft: only DeleteDate is set, and the map queries filter those rows out. Reads build one
 * composed predicate (same mission, not deleted, optional count search, optional extra filter).
 * They then project each match to a marker DTO using the default damage symbol id.
 */
using Common.Attributes;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.CheckLists;
using DomainServices.Contracts.Mission.Damages;
using DomainServices.Dto.Common;
using DomainServices.Dto.Damages;
using DomainServices.Interfaces;
using DomainServices.Interfaces.Damages;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Notifiers;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using System;
using System.Linq;
using System.Threading.Tasks;
using Common;
using DomainServices.Interfaces.Symbols;
using System.Linq.Expressions;
using Common.Enums.EntityEnums;
using static Common.Consts;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.MissionServices
{
    public class DamagesService : IDamagesService
    {
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IRepository<OrganogramArea> organogramAreasRepository;
        private readonly IRepository<Damage> damagesRepository;
        private readonly IDamageMarkerSubservice damageMarkerSubservice;
        private readonly IDamageSynchronizationSubservice damageSynchronizationSubservice;
        private readonly IMissionDamageClientNotifier damageClientNotifier;
        private readonly ISelectableSymbolService selectableSymbolService;


        public DamagesService(IRepository<Damage> damagesRepository,
            IRepository<OrganogramArea> organogramAreasRepository,
            IDamageMarkerSubservice damageMarkerSubservice,
            IDamageSynchronizationSubservice damageSynchronizationSubservice,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IMissionDamageClientNotifier damageClientNotifier,
            ISelectableSymbolService selectableSymbolService)
        {
            this.damagesRepository = damagesRepository;
            this.organogramAreasRepository = organogramAreasRepository;
            this.damageMarkerSubservice = damageMarkerSubservice;
            this.damageSynchronizationSubservice = damageSynchronizationSubservice;
            this.dataContextProvider = dataContextProvider;
            this.damageClientNotifier = damageClientNotifier;
            this.selectableSymbolService = selectableSymbolService;
        }

        /// <inheritdoc/>
        public async Task<AddOperationResultContract> AddDamage(AddDamageContract addDamageContract, DateTime? dateCreated)
        {
            using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();

            // This check runs after the scope is created; the using declaration still disposes the
            // scope when the exception is thrown.
            if (addDamageContract == null)
                throw new ArgumentNullException(nameof(addDamageContract));

            // A missing Id falls back to Guid.Empty, and a null dateCreated gives DateTime's
            // default for both dates, unlike remove and update, which fall back to UtcNow. AreaId
            // and ExternalId are set only here; UpdateDamage never changes them.
            var damageEntity = new Damage()
            {
                Id = addDamageContract.Id ?? default,
                AreaId = addDamageContract.OrganogramAreaId,
                Count = addDamageContract.Count,
                SymbolId = addDamageContract.SymbolId,
                DateCreated = dateCreated ?? default,
                DateModified = dateCreated ?? default,
                ExternalId = addDamageContract.ExternalId,
                ShortName = addDamageContract.ShortName,
                Description = addDamageContract.Description,
            };
            damageEntity.SetMapPosition(new GeoLocation(addDamageContract.MapLongitude, addDamageContract.MapLatitude, addDamageContract.MapAddress));

            await damagesRepository.AddAsync(damageEntity);

            // The area is loaded only to find the mission id for the event and notification; it
            // must belong to a mission, because MissionId!.Value throws when it is null.
            var organogramArea = await organogramAreasRepository.GetSingleByIdAsync(damageEntity.AreaId);
            // The event uses the entity's Id as it stands after AddAsync, together with the
            // original contract rather than the entity.
            await damageSynchronizationSubservice.PublishCreateDamageEvent(addDamageContract, damageEntity.Id, organogramArea.MissionId!.Value, damageEntity.DateCreated, damageEntity.SiteId);
            await damageMarkerSubservice.AddMarkerHistoryEntryAsync(damageEntity.Id, true);
            await damageClientNotifier.DamageChanged(new MissionDamageChangedEvent() { ActionType = ActionTypeEnum.Add, DamageId = damageEntity.Id, MissionId = organogramArea.MissionId ?? Guid.Empty });

            // An empty message together with true signals success.
            return new AddOperationResultContract(damageEntity.Id, true, "");
        }

        /// <inheritdoc/>
        public async Task RemoveDamage(Guid id, DateTime? dateDeleted = null)
        {
            using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();

            // Area is included because the mission id for the event and notification is read from
            // it.
            var damageEntity = await damagesRepository.GetSingleByIdAsync(id, nameof(Damage.Area));

            // When dateDeleted is null, each of these two lines reads the clock separately.
            damageEntity.DeleteDate = dateDeleted ?? DateTime.UtcNow;
            damageEntity.DateModified = dateDeleted ?? DateTime.UtcNow;

            await damagesRepository.UpdateAsync(damageEntity);

            // DeleteDate.Value cannot be null here because it was assigned just above.
            await damageSynchronizationSubservice.PublishDeleteDamageEvent(damageEntity.Id, damageEntity.Area.MissionId!.Value, damageEntity.DeleteDate.Value, damageEntity.SiteId);
            await damageMarkerSubservice.DeleteMarkerAsync(damageEntity);
            await damageClientNotifier.DamageChanged(new MissionDamageChangedEvent { ActionType = ActionTypeEnum.Delete, DamageId = damageEntity.Id, MissionId = damageEntity.Area.MissionId ?? Guid.Empty });
        }

        /// <inheritdoc/>
        public async Task<OperationResultContract> UpdateDamage(Guid id, AddDamageContract addDamageContract, DateTime? dateModified = null)
        {
            using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();

            // Only symbol, count, names, description and position are overwritten; area and
            // external id keep their stored values.
            var damageEntity = await damagesRepository.GetSingleByIdAsync(id, nameof(Damage.Area));
            damageEntity.SymbolId = addDamageContract.SymbolId;
            damageEntity.Count = addDamageContract.Count;
            damageEntity.DateModified = dateModified ?? DateTime.UtcNow;
            damageEntity.ShortName = addDamageContract.ShortName;
            damageEntity.Description = addDamageContract.Description;
            damageEntity.SetMapPosition(new GeoLocation(addDamageContract.MapLongitude, addDamageContract.MapLatitude, addDamageContract.MapAddress));
            await damagesRepository.UpdateAsync(damageEntity);

            await damageSynchronizationSubservice.PublishEditDamageEvent(addDamageContract, damageEntity.Id, damageEntity.Area.MissionId!.Value, damageEntity.DateModified, damageEntity.SiteId);
            // The DTO is filled from the entity after SetMapPosition, so it carries the new
            // coordinates, while the rotation angle is taken unchanged from the stored entity.
            await damageMarkerSubservice.UpdateMarkerAsync(new UpdateDamageMarkerDto()
            {
                Id = damageEntity.Id,
                MapAddress = damageEntity.MapAddress,
                MapLatitude = damageEntity.MapLatitude,
                MapLongitude = damageEntity.MapLongitude,
                MarkerRotationAngle = damageEntity.MarkerRotationAngle,
            }, null, true);
            await damageClientNotifier.DamageChanged(new MissionDamageChangedEvent { ActionType = ActionTypeEnum.Update, DamageId = damageEntity.Id, MissionId = damageEntity.Area.MissionId ?? Guid.Empty });

            return new OperationResultContract(true, "");
        }

        /// <inheritdoc/>
        public async Task<GetDamagesForMapContract> GetDamagesForMap(Guid missionId, string searchPhrase = "")
        {
            // The explicitly typed null routes this call to the three-argument overload instead of
            // back into this method.
            return await GetDamagesForMap(missionId, searchPhrase, (Expression<Func<Damage, bool>>?)null);
        }

        /// <inheritdoc/>
        public async Task<DamageMarkerDto> GetDamageForMap(Guid missionId, Guid damageId)
        {
            // Reuses the list query with an id filter, so the result is null when the damage is
            // deleted, belongs to another mission or does not exist.
            var damages = await GetDamagesForMap(missionId, string.Empty, damage => damage.Id == damageId);
            return damages.Damages.FirstOrDefault();
        }

        /// <inheritdoc/>
        public async Task<GetDamagesForMapContract> GetDamagesForMap(Guid missionId, string searchPhrase = "", Expression<Func<Damage, bool>>? additionalPredicate = null)
        {
            // The base filter limits results to live damages whose area belongs to the requested
            // mission; the later filters only narrow it further.
            Expression<Func<Damage, bool>> predicate = d => d.Area.MissionId == missionId
                && d.DeleteDate == null;

            // The search compares against the count's text, case-insensitively: the phrase "1"
            // matches counts 1, 10 and 21.
            if (!searchPhrase.IsNullOrEmpty())
                predicate = predicate.And(d => d.Count.ToString().ToLower().Contains(searchPhrase.ToLower()));

            if (additionalPredicate != null)
            {
                predicate = predicate.And(additionalPredicate);
            }

            // The default symbol id is fetched once per call and passed to every DTO constructor.
            var defaultSymbolId = await this.selectableSymbolService.GetDefaultDamageSymbolId();

            // Ordering by AreaId keeps damages of the same area next to each other in the result.
            var query = damagesRepository
                .GetMany(predicate, nameof(Damage.Area))
                .OrderBy(x => x.AreaId)
                .Select(x => new DamageMarkerDto(x, defaultSymbolId));

            var damages = await query.ToListAsync();

            return new GetDamagesForMapContract()
            {
                Damages = damages
            };
        }
    }
}
