/*
 * Takeover payload: the mission id, an optional generated map id and the taken-over entities.
 */
using DomainModel.Entitites;
using System;

namespace DomainServices.Dto.Synchronization.Mission
{
	public class TakeoverInfoDto
	{
		public Guid MissionId { get; set; }
		public Guid? GeneratedMapId { get; set; }
		public TakeoverEntitiesDto TakeoverEntities { get; set; }
		
	}
}
