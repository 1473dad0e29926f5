/*
 * Forty-three sections, each with a translation key, most of them under a LandmarkObject prefix.
 * Member names carry a group prefix, and each group takes its own block of integers: BasicData 1
 * to 5, Contacts 6 to 11, FireDepartment 12 to 23, PreventiveFp 24 and 26 to 33, Rescue 34 and 35,
 * Hazards 36 to 43, Documents 44. Every value is written out, so a new member needs an unused
 * number; 25 is the only gap below 44.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    //EN: Attention modifying the enum might cause damage to the translation columns in the database, for that reason translation key is used instead the simple definition of the enum name directly
    public enum LandmarkObjectManagerTaskSectionEnum
    {
        [TranslationKey("LandmarkObject_Object")]
        BasicData_Object = 1,

        [TranslationKey("LandmarkObject_Address")]
        BasicData_Address = 2,

        [TranslationKey("LandmarkObject_Contacts")]
        BasicData_Contacts = 3,

        [TranslationKey("LandmarkObject_Image")]
        BasicData_Image = 4,

        [TranslationKey("LandmarkObject_Notes")]
        BasicData_Notes = 5,

        [TranslationKey("LandmarkObject_Contact_ContactType")]
        Contacts_ContactType = 6,

        /// <summary>
        /// Contacts_Department uses the same key as LandmarkObjectContactTypeEnum.Department, so a
        /// change to that key affects both enums.
        /// </summary>
        [TranslationKey("LandmarkObject_Contact_Type_Department")]
        Contacts_Department = 7,

        [TranslationKey("LandmarkObject_Contact_PersonalData")]
        Contacts_PersonalData = 8,

        [TranslationKey("LandmarkObject_Contact_Contacts")]
        Contacts_Contacts = 9,

        [TranslationKey("LandmarkObject_Contact_Notes")]
        Contacts_Notes = 10,

        [TranslationKey("LandmarkObject_Contact_Image")]
        Contacts_Image = 11,

        [TranslationKey("LandmarkObject_FireDepartment_Area")]
        FireDepartment_Area = 12,

        [TranslationKey("LandmarkObject_FireDepartment_Exit")]
        FireDepartment_Exit = 13,

        [TranslationKey("LandmarkObject_FireDepartment_Arrival")]
        FireDepartment_Arrival = 14,

        [TranslationKey("LandmarkObject_FireDepartment_Facp")]
        FireDepartment_Facp = 15,

        [TranslationKey("LandmarkObject_FireDepartment_Fdkd")]
        FireDepartment_Fdkd = 16,

        [TranslationKey("LandmarkObject_FireDepartment_ReleaseElement")]
        FireDepartment_ReleaseElement = 17,

        [TranslationKey("LandmarkObject_FireDepartment_WetRiser")]
        FireDepartment_WetRiser = 18,

        [TranslationKey("LandmarkObject_FireDepartment_DryRiser")]
        FireDepartment_DryRiser = 19,

        [TranslationKey("LandmarkObject_FireDepartment_Sprinkler")]
        FireDepartment_Sprinkler = 20,

        [TranslationKey("LandmarkObject_FireDepartment_WaterWithdrawal")]
        FireDepartment_WaterWithdrawal = 21,

        [TranslationKey("LandmarkObject_FireDepartment_Shevs")]
        FireDepartment_Shevs = 22,

        [TranslationKey("LandmarkObject_FireDepartment_Other")]
        FireDepartment_Other = 23,

        [TranslationKey("LandmarkObjectPreventiveFP_ContactPersonIncident")]
        PreventiveFp_ContactPersonIncident = 24,

        /// <summary>
        /// No member has the value 25; PreventiveFp_PlanStatus follows ContactPersonIncident
        /// directly at 26.
        /// </summary>
        [TranslationKey("LandmarkObjectPreventiveFP_PlanStatus")]
        PreventiveFp_PlanStatus = 26,

        [TranslationKey("LandmarkObjectPreventiveFP_Distributor")]
        PreventiveFp_Distributor = 27,

        [TranslationKey("LandmarkObjectPreventiveFP_Persons")]
        PreventiveFp_Persons = 28,

        [TranslationKey("LandmarkObjectPreventiveFP_FacilitiesForTheFireDepartment")]
        PreventiveFp_FacilitiesForTheFireDepartment = 29,

        [TranslationKey("LandmarkObjectPreventiveFP_FireDepartmentKeyDepot")]
        PreventiveFp_FireDepartmentKeyDepot = 30,

        /// <summary>
        /// The key for this member omits the And that appears in the member name, so keys cannot be
        /// derived from member names.
        /// </summary>
        [TranslationKey("LandmarkObjectPreventiveFP_OtherNotesOnHazardsTechnicalInstalations")]
        PreventiveFp_OtherNotesOnHazardsAndTechnicalInstalations = 31,

        [TranslationKey("LandmarkObjectPreventiveFP_TechnicalBuildingEquipment")]
        PreventiveFp_TechnicalBuildingEquipment = 32,

        [TranslationKey("LandmarkObjectPreventiveFP_BuildingDescription")]
        PreventiveFp_BuildingDescription = 33,

        [TranslationKey("LandmarkObjectRescue_EmergencyShelter")]
        Rescue_EmergencyShelter = 34,

        /// <summary>
        /// Rescue_Departments uses a HospitalWards key rather than one matching its own name.
        /// </summary>
        [TranslationKey("LandmarkObjectRescue_HospitalWards")]
        Rescue_Departments = 35,

        [TranslationKey("LandmarkObject_Hazard_SpecialHazards")]
        Hazards_SpecialHazards = 36,

        [TranslationKey("LandmarkObject_Hazards")]
        Hazards_Hazards = 37,

        [TranslationKey("LandmarkObject_Hazard_Gas")]
        Hazards_Gas = 38,

        [TranslationKey("LandmarkObject_Hazard_Oil")]
        Hazards_Oil = 39,

        [TranslationKey("LandmarkObject_Hazard_Electricity")]
        Hazards_Electricity = 40,

        [TranslationKey("LandmarkObject_Hazard_Heating")]
        Hazards_Heating = 41,

        [TranslationKey("LandmarkObject_Hazard_AuxiliaryPower")]
        Hazards_AuxiliaryPower = 42,

        [TranslationKey("LandmarkObject_Hazard_Water")]
        Hazards_Water = 43,

        /// <summary>
        /// Documents_Documents uses a key with the SideMenu_ObjectManagement_ prefix instead of a
        /// LandmarkObject one.
        /// </summary>
        [TranslationKey("SideMenu_ObjectManagement_Documents")]
        Documents_Documents = 44,
    }
}
