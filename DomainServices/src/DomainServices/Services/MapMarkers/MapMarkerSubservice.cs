using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainServices.Dto.MapMarkers;
using DomainServices.Interfaces.MapMarkers;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Services.CommonServices;
using DomainServices.Contracts.Common;
using DomainServices.Notifications;

namespace DomainServices.Services.MapMarkers;

/// <summary>
/// Provides marker functions
/// </summary>
internal class MapMarkerSubservice : BaseMarkerSubservice<MapMarker, MapMarkerHistory, UpdateMapMarkerDto>, IMapMarkerSubservice
{
	private readonly IRepository<MapMarker> mapMarkerRepository;

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="mapMarkerHistoryRepository"></param>
	/// <param name="mapMarkerRepository"></param>
	/// <param name="mediator"></param>
	/// <param name="entityHistoryService"></param>
	public MapMarkerSubservice(IRepository<MapMarkerHistory> mapMarkerHistoryRepository, IRepository<MapMarker> mapMarkerRepository, IMediator mediator, IEntityHistoryService entityHistoryService) : base(mapMarkerHistoryRepository, mapMarkerRepository, mediator, entityHistoryService)
	{
		this.mapMarkerRepository = mapMarkerRepository;
	}

	/// <summary>
	/// Creates map marker
	/// </summary>
	/// <param name="dto"></param>
	/// <param name="dateCreated"></param>
	/// <returns></returns>
	public async Task<Guid> CreateMarkerAsync(CreateMapMarkerDto dto, DateTime? dateCreated = null)
	{
		var mapMarker = new MapMarker
		{
			MissionId = dto.MissionId,
			Color = dto.Color,
			DateCreated = dateCreated ?? DateTime.UtcNow
		};
		// Position is set through SetMapPosition rather than the separate coordinate properties.
		mapMarker.SetMapPosition(new GeoLocation(dto.MapLongitude, dto.MapLatitude, dto.MapAddress));

		return await mapMarkerRepository.AddAsync(mapMarker);
	}

	/// <summary>
	/// Soft deletes map marker
	/// </summary>
	/// <param name="id"></param>
	/// <param name="dateDeleted"></param>
	/// <returns></returns>
	public async Task DeleteMarkerAsync(Guid id, DateTime? dateDeleted = null)
	{
		// Throws or returns null per GetSingleAsync when the marker is missing or already deleted,
		// so a repeated delete does not set a second date.
		var mapMarker = await GetEntityByIdAsync(id);

		// Clearing position and rotation through the normal update path records a history entry
		// and notification before the delete date is set.
		var updateMarkerDto = new UpdateMapMarkerDto
		{
			Id = mapMarker.Id,
			Name = mapMarker.Name,
			MapAddress = null,
			MapLatitude = null,
			MapLongitude = null,
			MarkerRotationAngle = 0
		};
		await UpdateMarkerAsync(updateMarkerDto, null, true);

		// Reloaded because the update above may have changed the tracked entity; the delete date
		// must be written on its latest state.
		mapMarker = await GetEntityByIdAsync(id);
		mapMarker.DeleteDate = dateDeleted ?? DateTime.UtcNow;

		await mapMarkerRepository.UpdateAsync(mapMarker);
	}

	/// <summary>
	/// Gets current map markers for provided mission id
	/// </summary>
	/// <param name="missionId"></param>
	/// <returns></returns>
	public async Task<IEnumerable<MapMarkerDto>> GetCurrentMarkersAsync(Guid missionId)
	{
		// Only visible, undeleted markers are returned, and Value on the coordinates assumes
		// visible markers always have a position.
		return await mapMarkerRepository.GetAll()
			.Where(m => m.MissionId == missionId)
			.Where(m => m.IsVisibleOnMap && m.DeleteDate == null)
			.Select(m => new MapMarkerDto
			{
				MapMarkerId = m.Id,
				Name = m.Name,
				Color = m.Color,
				MapAddress = m.MapAddress,
				MapLatitude = m.MapLatitude.Value,
				MapLongitude = m.MapLongitude.Value,
				MarkerRotationAngle = m.MarkerRotationAngle
			})
			.ToListAsync();
	}

	/// <summary>
	/// Gets map marker by id
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	protected override async Task<MapMarker> GetEntityByIdAsync(Guid id)
	{
		// Soft-deleted markers are excluded, so every base-class operation treats them as absent.
		return await mapMarkerRepository.GetSingleAsync(m => m.Id == id && !m.DeleteDate.HasValue);
	}

	/// <summary>
	/// Sets marker properties specific for map markers
	/// </summary>
	/// <param name="dto"></param>
	/// <param name="entity"></param>
	protected override SetMarkerCustomPropertiesResultContract SetCustomProperties(UpdateMapMarkerDto dto, MapMarker entity)
	{
		entity.Name = dto.Name;
		entity.Color = dto.Color;

		return new SetMarkerCustomPropertiesResultContract();
	}

	/// <summary>
	/// Sets history map marker properties
	/// </summary>
	/// <param name="entity"></param>
	/// <param name="historyEntity"></param>
	protected override void SetHistoryEntityProperties(MapMarker entity, MapMarkerHistory historyEntity)
	{
		historyEntity.SetMapPosition(new GeoLocation(entity.MapLongitude, entity.MapLatitude, entity.MapAddress));
		historyEntity.MarkerRotationAngle = entity.MarkerRotationAngle;
		historyEntity.MapMarkerId = entity.Id;
		historyEntity.Name = entity.Name;
		historyEntity.Color = entity.Color;
	}

	/// <summary>
	/// Creates marker deleted notification
	/// </summary>
	/// <param name="entity"></param>
	/// <returns></returns>
	protected override INotification CreateMarkerDeletedNotification(MapMarker entity)
	{
		return new MapMarkerDeleted
		{
			MapMarkerId = entity.Id,
			MissionId = entity.MissionId,
			SiteId = entity.SiteId
		};
	}

	/// <summary>
	/// Creates marker updated notification
	/// </summary>
	/// <param name="entity"></param>
	/// <returns></returns>
	protected override Task<INotification> CreateMarkerUpdatedNotification(MapMarker entity)
	{
		// Value on the coordinates fails for a marker whose position has been cleared, such as
		// during deletion.
		return Task.FromResult<INotification>(new MapMarkerUpdated
		{
			MapMarkerId = entity.Id,
			MissionId = entity.MissionId,
			Name = entity.Name,
			MapAddress = entity.MapAddress,
			MapLatitude = entity.MapLatitude.Value,
			MapLongitude = entity.MapLongitude.Value,
			MarkerRotationAngle = entity.MarkerRotationAngle,
			SiteId = entity.SiteId,
			Links = entity.MapLinks
		});
	}
}
