/*
 * Converts a UserMapAccessInfo into DTOs by wrapping each edited and viewed map in a
 * SessionMapInfoDto. It also offers both lists merged and sorted by access date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DomainServices.Security;

namespace DomainServices.Dto.Security
{
    public class UserMapAccessInfoDto
    {
        public Guid UserId { get; set; }
        public Guid SiteId { get; set; }
        public List<SessionMapInfoDto> EditedMaps { get; set; }
        public List<SessionMapInfoDto> ViewedMaps { get; set; }
        /// <summary>
        /// The list is rebuilt on every read, and a map present in both lists appears twice.
        /// OrderBy is stable, so entries with equal dates keep edited maps before viewed maps.
        /// </summary>
        public List<SessionMapInfoDto> AllMapsChronologicalOrder 
                => this.EditedMaps.Concat(this.ViewedMaps).OrderBy(x => x.AccessDate).ToList();

        public UserMapAccessInfoDto(UserMapAccessInfo userMapAccessInfo)
        {
            this.UserId = userMapAccessInfo.UserId;
            this.SiteId = userMapAccessInfo.SiteId;
            this.EditedMaps = userMapAccessInfo.EditedMaps.Select(x => new SessionMapInfoDto(x)).ToList();
            this.ViewedMaps = userMapAccessInfo.ViewedMaps.Select(x => new SessionMapInfoDto(x)).ToList();
        }
    }
}
