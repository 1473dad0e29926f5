/*
 * Nine personnel functions numbered 1 to 9. Each carries a translation key made of
 * PersonnelFunctionEnum_ plus the member name, and the enum itself has the key
 * PersonnelFunctionEnum and the GenerateClientEnum attribute.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [TranslationKey("PersonnelFunctionEnum")]
    [GenerateClientEnum]
    public enum PersonnelFunctionEnum
    {
        /// <summary>
        /// Values are set explicitly, so reordering these lines or adding a function as 10 leaves
        /// the numbers of the existing functions unchanged.
        /// </summary>
        [TranslationKey("PersonnelFunctionEnum_UnitLeader")]
        UnitLeader = 1,
        [TranslationKey("PersonnelFunctionEnum_EngineerDriver")]
        EngineerDriver = 2,
        [TranslationKey("PersonnelFunctionEnum_AttackSquadLeader")]
        AttackSquadLeader = 3,
        [TranslationKey("PersonnelFunctionEnum_AttackSquad")]
        AttackSquad = 4,
        [TranslationKey("PersonnelFunctionEnum_HoseSquadLeader")]
        HoseSquadLeader = 5,
        [TranslationKey("PersonnelFunctionEnum_HoseSquad")]
        HoseSquad = 6,
        [TranslationKey("PersonnelFunctionEnum_WaterSupplySquadLeader")]
        WaterSupplySquadLeader = 7,
        [TranslationKey("PersonnelFunctionEnum_WaterSupplySquad")]
        WaterSupplySquad = 8,
        [TranslationKey("PersonnelFunctionEnum_CommunicationAssistant")]
        CommunicationAssistant = 9
    }
}
