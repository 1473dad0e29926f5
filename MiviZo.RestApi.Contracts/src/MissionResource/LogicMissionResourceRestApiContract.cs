/*
 * Mission resource contract with a resource type object and the mission's external id.
 */
using MiviZo.RestApi.Contracts.Resource;
using Common;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MiviZo.RestApi.Contracts.MissionResource
{
    public class LogicMissionResourceRestApiContract : MissionResourceRestApiContract
    {
        /// <summary>
        /// The new modifier hides the inherited string ResourceType; code holding this object as
        /// the base type sees that separate string property.
        /// </summary>
        [Required]
        public new ResourceTypeRestApiContract ResourceType {get;set;}
        public string MissionExternalId { get; set; }

        /// <summary>
        /// Returns a new base-type instance filled by PropertyCopier from this object.
        /// </summary>
        public MissionResourceRestApiContract GetMissionResourceRestApiContract()
        {
            var missionResourceRestApiContract = new MissionResourceRestApiContract();

            PropertyCopier.Copy<LogicMissionResourceRestApiContract, MissionResourceRestApiContract>(this, missionResourceRestApiContract, (List<string>)null);

            return missionResourceRestApiContract;
        }
    }
}
