/*
 * Mission contract with extra alarm keyword and main station external-id fields, convertible to a
 * plain mission contract.
 */
using Common;
using System.Collections.Generic;

namespace MiviZo.RestApi.Contracts.Mission
{
    public class LogicMissionRestApiContract : MissionRestApiContract
    {
        public string AlarmKeywordExternalId { get; set; }
        public bool AlarmKeywordImportAsRegularMission { get; set; }
        public bool AlarmKeywordShowInELS { get; set; }
        public bool AlarmKeywordIsLifeInDanger { get; set; }
        public string MainDepartmentStationExternalId { get; set; }

        /// <summary>
        /// Returns a new MissionRestApiContract that PropertyCopier fills from this object; its
        /// runtime type has no place for the five fields declared above.
        /// </summary>
        public MissionRestApiContract GetMissionRestApiContract()
        {
            var missionRestApiContract = new MissionRestApiContract();
            
            PropertyCopier.Copy<LogicMissionRestApiContract, MissionRestApiContract>(this, missionRestApiContract, (List<string>)null);

            return missionRestApiContract;
        }
    }
}
