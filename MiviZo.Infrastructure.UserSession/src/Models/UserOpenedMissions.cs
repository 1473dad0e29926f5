/*
 * Pairs a user id with the list of missions that user has opened.
 */
using MiviZo.Infrastructure.UserSession.Models;
using Common.Enums.EntityEnums;
using System;
using System.Collections.Generic;

namespace MiviZo.Infrastructure.UserSession.Models
{
    public class UserOpenedMissions
    {
        public List<OpenedMission> OpenedMissions { get; set; }
        public Guid UserId { get; set; }
    }
}
