/*
 * Pairs a site with an optional mission for mission operations.
 */
namespace DomainServices.Contracts.Common
{
    public class MissionOperationInfoContract
    {
        public Guid SiteId { get; set; }

        public Guid? MissionId { get; set; }

        /// <summary>
        /// The argument order is mission first and site second, the opposite of the property order.
        /// </summary>
        public MissionOperationInfoContract(Guid? missionId, Guid siteId)
        {
            this.MissionId = missionId;
            this.SiteId = siteId;
        }
    }
}
