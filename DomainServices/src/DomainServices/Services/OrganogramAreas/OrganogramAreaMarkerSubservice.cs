/*
 * Keeps the map markers of organogram areas by filling the hooks of the generic
 * BaseMarkerSubservice. The hooks load an area, apply its label and default symbol, copy its state
 * into a history row, and build update and delete notifications. GetCurrentMarkersAsync lists the
 * visible markers of one mission with default symbol values filled in. Deleting a marker does not
 * remove the area. It sends an update through the base UpdateMarkerAsync that clears the
 * coordinates, address and rotation of a visible area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common;
using static Common.Consts;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Common;
using DomainServices.Dto.OrganogramAreas;
using DomainServices.Interfaces.OrganogramAreas;
using DomainServices.Notifications;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Services.CommonServices;

namespace DomainServices.Services.OrganogramAreas
{
    /// <summary>
    /// The same OrganogramArea repository is passed to the base class and also kept here for the
    /// area-specific queries.
    /// </summary>
    internal class OrganogramAreaMarkerSubservice : BaseMarkerSubservice<OrganogramArea, OrganogramAreaMarkerHistory, UpdateOrganogramAreaMarkerDto>, IOrganogramAreaMarkerSubservice
    {
        private readonly IRepository<OrganogramArea> organogramAreaRepository;
        private readonly IRepository<Mission> missionRepository;

        public OrganogramAreaMarkerSubservice(
            IRepository<OrganogramAreaMarkerHistory> organogramAreaMarkerRepository, 
            IRepository<OrganogramArea> organogramAreaRepository, 
            IMediator mediator, 
            IEntityHistoryService entityHistoryService,
            IRepository<Mission> missionRepository) : base(organogramAreaMarkerRepository, organogramAreaRepository, mediator, entityHistoryService)
        {
            this.organogramAreaRepository = organogramAreaRepository;
            this.missionRepository = missionRepository;
        }

        /// <summary>
        /// Returns only areas of the given mission that are visible on the map and not
        /// soft-deleted. An empty list means none match.
        /// </summary>
        public async Task<IEnumerable<OrganogramAreaMarkerDto>> GetCurrentMarkersAsync(Guid missionId)
        {
            // The query runs in two stages. ToListAsync loads an anonymous projection that
            // includes Symbol. The mapping to the DTO then runs in memory. A missing SymbolId
            // falls back to SectorSymbolTemplateId and a missing Symbol falls back to the
            // SectorSymbol renderer. MapLatitude and MapLongitude are read through Value.
            return (
                    await organogramAreaRepository.GetAll(new[] { nameof(OrganogramArea.Symbol) })
                        .Where(a => a.MissionId == missionId && a.IsVisibleOnMap && a.DeleteDate == null)
                        .Select(a => new 
                        {
                            a.Id,
                            a.Abbreviation,
                            a.MapAddress,
                            a.MapLatitude,
                            a.MapLongitude,
                            a.MarkerRotationAngle,
                            a.Name,
                            a.SymbolId,
                            a.SymbolLabel,
                            a.Symbol,
                            
                            a.MapLinks
                        })
                        .ToListAsync())
                .Select(e => new OrganogramAreaMarkerDto
                {
                    OrganogramAreaId = e.Id,
                    Abbreviation = e.Abbreviation,
                    MapAddress = e.MapAddress,
                    MapLatitude = e.MapLatitude.Value,
                    MapLongitude = e.MapLongitude.Value,
                    MarkerRotationAngle = e.MarkerRotationAngle,
                    Name = e.Name,
                    SymbolId = e.SymbolId ?? SymbolsIds.SectorSymbolTemplateId,
                    SymbolLabel = e.SymbolLabel,

                    SymbolRendererEnum = e.Symbol?.SymbolRenderer ?? SymbolRendererEnum.SectorSymbol,
                    
                    Links = e.MapLinks,
                })
                .ToList();
        }

        /// <summary>
        /// Skips soft-deleted areas and includes Symbol, so the update notification can read the
        /// symbol's renderer.
        /// </summary>
        protected override async Task<OrganogramArea> GetEntityByIdAsync(Guid id)
        {
            return await organogramAreaRepository.GetSingleAsync(a => a.Id == id && !a.DeleteDate.HasValue, new List<string> { nameof(OrganogramArea.Symbol) });
        }

        protected override SetMarkerCustomPropertiesResultContract SetCustomProperties(
            UpdateOrganogramAreaMarkerDto dto,
            OrganogramArea entity)
        {
            // The label from the DTO always replaces the stored one, even when it is null.
            entity.SymbolLabel = dto.SymbolLabel;

            // An area without a symbol gets the sector template. The result flags the symbol as
            // changed so the base class can react to it.
            if (!entity.SymbolId.HasValue)
            {
                entity.SymbolId = SymbolsIds.SectorSymbolTemplateId;
                return new SetMarkerCustomPropertiesResultContract
                {
                    SymbolIdHasBeenChanged = true,
                };
            }

            // A default contract reports that the symbol was not changed.
            return new SetMarkerCustomPropertiesResultContract();
        }

        protected override void SetHistoryEntityProperties(OrganogramArea entity, OrganogramAreaMarkerHistory historyEntity)
        {
            // GeoLocation takes longitude first, then latitude and address. Null coordinates left
            // by DeleteMarkerAsync are passed through as they are.
            historyEntity.SetMapPosition(new GeoLocation(entity.MapLongitude, entity.MapLatitude, entity.MapAddress));
            historyEntity.MarkerRotationAngle = entity.MarkerRotationAngle;
            historyEntity.OrganogramAreaId = entity.Id;
            historyEntity.SymbolLabel = entity.SymbolLabel;
        }

        protected override async Task<INotification> CreateMarkerUpdatedNotification(OrganogramArea entity)
        {
            // The mission's external id is looked up on every update notification and sent with
            // it.
            var missionExternalId = missionRepository.GetMissionExternalId(entity.MissionId);

            return new OrganogramAreaMarkerUpdated
            {
                OrganogramAreaId = entity.Id,
                MissionId = entity.MissionId,
                SymbolId = entity.SymbolId,
                SymbolLabel = entity.SymbolLabel,
                Name = entity.Name,
                Abbreviation = entity.Abbreviation,
                MapLongitude = entity.MapLongitude.Value,
                MapLatitude = entity.MapLatitude.Value,
                MapAddress = entity.MapAddress,
                MarkerRotationAngle = entity.MarkerRotationAngle,
                SiteId = entity.SiteId,

                SymbolRendererEnum = entity.Symbol?.SymbolRenderer ?? default(SymbolRendererEnum),
                ExternalId = entity.ExternalId,
                DateModified = entity.DateModified,
                MissionExternalId = missionExternalId,
                Links = entity.MapLinks
            };
        }

        protected override INotification CreateMarkerDeletedNotification(OrganogramArea entity)
        {
            // The delete notification carries only the identifiers of the area, mission and site.
            return new OrganogramAreaMarkerDeleted
            {
                OrganogramAreaId = entity.Id,
                MissionId = entity.MissionId,
                SiteId = entity.SiteId
            };
        }

        public async Task DeleteMarkerAsync(Guid organogramAreaId, DateTime? dateDeleted = null)
        {
            // Soft-deleted areas are not found, and the null that results is handled by the
            // overload below, which then does nothing.
            var organogramArea = await organogramAreaRepository.GetSingleAsync(a => a.Id == organogramAreaId && !a.DeleteDate.HasValue);
            await DeleteMarkerAsync(organogramArea, dateDeleted);
        }

        public async Task DeleteMarkerAsync(OrganogramArea organogramArea, DateTime? dateDeleted = null)
        {
            // Areas that are hidden from the map are skipped, because they have no marker to
            // clear.
            if (organogramArea != null && organogramArea.IsVisibleOnMap)
            {
                // Clearing the coordinates and address and setting rotation to 0 removes the
                // marker. The current SymbolLabel is passed along so SetCustomProperties keeps it
                // unchanged.
                var updateMarkerDto = new UpdateOrganogramAreaMarkerDto
                {
                    Id = organogramArea.Id,
                    MapAddress = null,
                    MapLatitude = null,
                    MapLongitude = null,
                    MarkerRotationAngle = 0,
                    SymbolLabel = organogramArea.SymbolLabel,
                };

                // dateDeleted is forwarded to the base update, which may use it as the change
                // time.
                await UpdateMarkerAsync(updateMarkerDto, dateDeleted);
            }
        }
    }
}
