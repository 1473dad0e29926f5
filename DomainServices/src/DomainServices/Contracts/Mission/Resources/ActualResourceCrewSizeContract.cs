/*
 * Carries nullable crew counts for a resource, where null means a count was not given.
 */
namespace DomainServices.Contracts.Mission.Resources
{
    public class ActualResourceCrewSizeContract
    {
        public int? SCBACount { get; set; }

        public int? StaffCount { get; set; }

        public int? ResourceLeaderCount { get; set; }

        public int? GroupLeaderCount { get; set; }
    }
}
