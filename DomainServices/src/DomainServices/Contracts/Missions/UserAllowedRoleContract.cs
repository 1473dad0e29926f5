/*
 * A role a user may take: its id, name and short description, and whether it is the main one.
 */
using System;

namespace DomainServices.Contracts.Missions
{
    public class UserAllowedRoleContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ShortDescription { get; set; }
        public bool IsMain { get; set; }
    }
}
