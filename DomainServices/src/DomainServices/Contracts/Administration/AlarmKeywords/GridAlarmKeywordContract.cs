using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.AlarmKeywords
{
    public class GridAlarmKeywordContract
    {
        public Guid Id { get; set; }
        public string Keyword { get; set; }
        public string Name { get; set; }
        public EnumContract<MissionTypeEnum> MissionType { get; set; }
        public bool ImportAsRegularMission { get; set; }

        /// <summary>
        /// Only the empty constructor exists, so every property is set by the code that builds the
        /// row.
        /// </summary>
        public GridAlarmKeywordContract()
        {
        }
    }
}
