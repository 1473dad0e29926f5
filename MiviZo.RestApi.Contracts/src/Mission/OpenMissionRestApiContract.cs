/*
 * Names a mission and two role id lists; the reselect request has the identical shape.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.Mission
{
    public class OpenMissionRestApiContract
    {
        [Required]
        public Guid MissionId { get; set; }
        [Required]
        public List<Guid> RolesIds { get; set; }
        [Required]
        public List<Guid> RolesIdsToTakeover { get; set; }

        /// <summary>
        /// Starting with an empty list lets RolesIdsToTakeover pass Required when a deserializer
        /// leaves it unset, while RolesIds stays null and fails.
        /// </summary>
        public OpenMissionRestApiContract()
        {
            RolesIdsToTakeover = new List<Guid>();
        }
    }

    public class ReselectRolesRestApiContract : OpenMissionRestApiContract
    {
    }
}
