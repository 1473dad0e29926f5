/*
 * Display entry for a mission type. The constructor stores the enum value, its member name, and
 * the translation key from EnumHelper.GetTranslationKey.
 */
using Common;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Missions
{
    public class MissionTypeContract
    { 
        public MissionTypeEnum Value { get; set; }
        public string Name { get; set; }
        public string TranslationKey { get; set; }

        public MissionTypeContract(MissionTypeEnum missionType)
        {
            Value = missionType;
            Name = missionType.ToString();
            TranslationKey = EnumHelper.GetTranslationKey(missionType);
        }
    }
}
