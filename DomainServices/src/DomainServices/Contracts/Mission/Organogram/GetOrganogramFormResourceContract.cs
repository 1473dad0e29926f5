/*
 * Holds one resource of an organogram form with its name, its leading-resource flag and three
 * actual staffing counts.
 */
using System;
namespace DomainServices.Contracts.Mission.Organogram
{
    public class GetOrganogramFormResourceContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsOrganogramLeadingResource { get; set; }
        public int ActualGroupLeaderCount { get; set; }
        public int ActualStaffCount { get; set; }
        public int ActualResourceLeaderCount { get; set; }
    }
}
