/*
 * Immutable record of a mission's created map: map id, creation date and basemap id, set only
 * through the constructor.
 */
using System;

namespace DomainServices.Dto.Synchronization.Mission
{
	public class MissionCreatedMapInfoDto
	{
		public Guid MapId { get; }
		public DateTime DateCreated { get; }
		public Guid BasemapId { get; }

        public MissionCreatedMapInfoDto(Guid mapId, DateTime dateCreated, Guid basemapId)
        {
            this.MapId = mapId;
            this.DateCreated = dateCreated;
            this.BasemapId = basemapId;
        }
    }
}
