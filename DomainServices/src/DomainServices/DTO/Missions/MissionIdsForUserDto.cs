/*
 * Collects the mission ids for a user, together with the user's type and an optional administrator
 * subtype.
 */
using System;
using System.Collections.Generic;

using Common.Enums.EntityEnums;

namespace DomainServices.Dto.Missions
{
    public class MissionIdsForUserDto
    {
        public List<Guid> Ids { get; set; }
        public TypeOfUserEnum? UserType { get; set; }
        public AdministratorUserSubtypeEnum? AdministratorUserSubtype { get; set; }

        public MissionIdsForUserDto()
        {
            // The list starts empty so callers can add ids without a null check. The public setter
            // can still replace it.
            Ids = new List<Guid>();
        }
    }
}
