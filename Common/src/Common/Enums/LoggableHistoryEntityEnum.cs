/*
 * Kinds of entity whose change history can be logged; LoggableHistoryEntityAttribute tags a type
 * with one, and GetLoggableHistoryEntity reads it back.
 */
using Common.Attributes;
using System.Text.Json.Serialization;

namespace Common.Enums
{
    /// <summary>
    /// System.Text.Json writes the member name, for example "Basic" instead of 1, so renaming a
    /// member changes the JSON.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    [GenerateClientEnum]
    public enum LoggableHistoryEntityEnum
    {
        /// <summary>
        /// Members 1 to 15 each have a translation key with the LandmarkObjectTypeEnum_ prefix and
        /// no Hidden marker.
        /// </summary>
        [TranslationKey("LandmarkObjectTypeEnum_Basic")]
        Basic = 1,
        [TranslationKey("LandmarkObjectTypeEnum_Contact")]
        Contact = 2,
        [TranslationKey("LandmarkObjectTypeEnum_ContactEntry")]
        ContactEntry = 3,
        [TranslationKey("LandmarkObjectTypeEnum_FireDepartment")]
        FireDepartment = 4,
        [TranslationKey("LandmarkObjectTypeEnum_PreventiveFP")]
        PreventiveFP = 5,
        [TranslationKey("LandmarkObjectTypeEnum_PreventiveFPDistributor")]
        PreventiveFPDistributor = 6,
        [TranslationKey("LandmarkObjectTypeEnum_Rescue")]
        Rescue = 7,
        [TranslationKey("LandmarkObjectTypeEnum_Hazard")]
        Hazard = 8,
        [TranslationKey("LandmarkObjectTypeEnum_Document")]
        Document = 9,
        [TranslationKey("LandmarkObjectTypeEnum_OperationPlan")]
        OperationPlan = 10,
        [TranslationKey("LandmarkObjectTypeEnum_HazardInnerItem")]
        HazardInnerItem = 11,
        [TranslationKey("LandmarkObjectTypeEnum_RescueWard")]
        RescueWard = 12,
        [TranslationKey("LandmarkObjectTypeEnum_ManagerTask")]
        ManagerTask = 13,
        [TranslationKey("LandmarkObjectTypeEnum_FireDepartmentOtherItem")]
        FireDepartmentOtherItem = 14,
        [TranslationKey("LandmarkObjectTypeEnum_ContactIncidentPerson")]
        ContactIncidentPerson = 15,

        // Hidden LoggableHistoryEntity Enums

        [Hidden]
        [TranslationKey("LandmarkObjectTypeEnum_Victim")]
        Victim = 16,

        /// <summary>
        /// Mission, MissionResource and VictimParameters have no translation key, unlike Victim
        /// above.
        /// </summary>
        [Hidden]
        Mission = 17,
        [Hidden]
        MissionResource = 18,
        [Hidden]
        VictimParameters = 19
    }
}
