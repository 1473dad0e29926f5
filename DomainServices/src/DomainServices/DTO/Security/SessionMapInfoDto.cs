/*
 * Read-only copy of a SessionMapInfo's map id, access date and geolocation flag, taken once at
 * construction.
 */
using System;
using DomainServices.Security;

namespace DomainServices.Dto.Security
{
    public class SessionMapInfoDto
    {
        public Guid MapId { get; private set; }
        public DateTime AccessDate { get; private set; }
        public bool IsMapSupportingGeolocation { get; private set; }

        /// <summary>
        /// Private setters keep these values fixed after the copy. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public SessionMapInfoDto(SessionMapInfo mapAccessInfo)
        {
            this.MapId = mapAccessInfo.MapId;
            this.AccessDate = mapAccessInfo.AccessDate;
            this.IsMapSupportingGeolocation = mapAccessInfo.IsMapSupportingGeolocation;
        }
    }
}
