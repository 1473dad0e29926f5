/*
 * Flat mission summary for synchronization. It holds the ids and creation dates of the mission and
 * of its command and dispatch areas, the creator and site ids, and an optional created map,
 * basemap, department and global year.
 */
using Common.Enums;
using System;
using System.Security.Cryptography;

namespace DomainServices.Dto.Synchronization.Mission
{
	public class MissionInfoDto
	{
		public Guid Id { get; set; }
		public System.DateTime DateCreated { get; set; }
		public Guid CommandAreaId { get; set; }
		public System.DateTime CommandAreaDateCreated { get; set; }
		public Guid DispatchAreaId { get; set; }
		public System.DateTime DispatchAreaDateCreated { get; set; }
		public Guid? CreatedMapId { get; set; }
		public Guid? CreatedBasemapId { get; set; }
		public System.DateTime? CreatedMapDateCreated { get; set; }
		public Guid CreatorUserId { get; set; }
		public Guid? MainDepartmentId { get; set; }
		public int? GlobalYearId { get; set; }
		public Guid SiteId { get; set; }
	}
}
