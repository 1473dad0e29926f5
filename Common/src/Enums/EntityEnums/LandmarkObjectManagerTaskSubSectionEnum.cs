/*
 * Defines numbered fields for the landmark object manager task, with values 1 to 119 that are all
 * written out explicitly. Most member names follow a Tab_Section_Field pattern, and the tab part
 * is usually the name of a LandmarkObjectManagerTaskTabEnum member. For example,
 * BasicData_Address_LandmarkObject_City (11) starts with BasicData and then Address. The
 * translation keys do not follow the member names mechanically, so neither can be rebuilt from the
 * other. Because the values are explicit, a new member needs an unused number, and changing an
 * existing number changes what any stored integer refers to.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// GenerateClientEnumAttribute marks this enum, like most enums in this folder. Its members are
/// identified by their explicit integers, not by their position.
/// </summary>
[GenerateClientEnumAttribute]
public enum LandmarkObjectManagerTaskSubSectionEnum
{
    /// <summary>
    /// The object fields of the BasicData group take 1 through 7. Member and key wording differ
    /// here, for instance ObjectsId against LandmarkObject_ObjectId and Symbol against
    /// LandmarkObject_SymbolId.
    /// </summary>
    [TranslationKey("LandmarkObject_ObjectId")] BasicData_Object_ObjectsId = 1,

    [TranslationKey("LandmarkObject_OperatingFileNumber")] BasicData_Object_OperatingFileNumber = 2,

    [TranslationKey("LandmarkObject_Type")] BasicData_Object_ObjectsType = 3,

    [TranslationKey("LandmarkObject_Status")] BasicData_Object_ObjectsStatus = 4,

    [TranslationKey("LandmarkObject_SymbolId")] BasicData_Object_Symbol = 5,

    [TranslationKey("LandmarkObject_Name")] BasicData_Object_Name = 6,

    [TranslationKey("LandmarkObject_Abbreviation")] BasicData_Object_Abbreviation = 7,

    [TranslationKey("LandmarkObject_StreetAndStreetNumberOrPoi")] BasicData_Address_LandmarkObject_StreetAndStreetNumberOrPoi = 8,
    /// <summary>
    /// Value 9 is skipped: StreetAndStreetNumberOrPoi is 8 and ZipCode is 10. Casting 9 to this
    /// enum therefore yields a value with no named member. This member's key speaks of PostCode
    /// while the member says ZipCode.
    /// </summary>
    [TranslationKey("LandmarkObject_PostCode")] BasicData_Address_LandmarkObject_ZipCode = 10,

    [TranslationKey("LandmarkObject_City")] BasicData_Address_LandmarkObject_City = 11,

    [TranslationKey("LandmarkObject_Localization")] BasicData_Address_LandmarkObject_Localization = 12,

    /// <summary>
    /// These three BasicData_Contacts members (13 to 15) are separate from the Contacts_ members
    /// that follow. The latter start at 16 and use keys under LandmarkObject_Contact_.
    /// </summary>
    [TranslationKey("LandmarkObject_Phone")] BasicData_Contacts_Phone = 13,

    [TranslationKey("LandmarkObject_Fax")] BasicData_Contacts_Fax = 14,

    [TranslationKey("LandmarkObject_Email")] BasicData_Contacts_Email = 15,

    /// <summary>
    /// The Contacts tab fields run from 16 to 24. Contacts_PersonalData_Surname is paired with the
    /// LastName key.
    /// </summary>
    [TranslationKey("LandmarkObject_Contact_Title")] Contacts_PersonalData_Title = 16,
    
    [TranslationKey("LandmarkObject_Contact_FirstName")] Contacts_PersonalData_FirstName = 17,
    
    [TranslationKey("LandmarkObject_Contact_LastName")] Contacts_PersonalData_Surname = 18,
    
    [TranslationKey("LandmarkObject_Contact_Function")] Contacts_PersonalData_Function = 19,
    
    [TranslationKey("LandmarkObject_Contact_DepartmentName")] Contacts_Department_Name = 20,
    
    [TranslationKey("LandmarkObject_Contact_EntryType_PhoneBusiness")] Contacts_Contacts_PhoneBusiness = 21,
    
    [TranslationKey("LandmarkObject_Contact_EntryType_PhonePrivate")] Contacts_Contacts_PhonePrivate = 22,
    
    [TranslationKey("LandmarkObject_Contact_EntryType_EmailBusiness")] Contacts_Contacts_EmailBusiness = 23,
    
    [TranslationKey("LandmarkObject_Contact_EntryType_EmailPrivate")] Contacts_Contacts_EmailPrivate = 24,

    /// <summary>
    /// The FireDepartment members run from 25 to 62 and are grouped by section in value order:
    /// Area, Arrival, Exit, Facp and so on down to Other.
    /// </summary>
    [TranslationKey("LandmarkObject_FireDepartment_Area_WatchArea")] FireDepartment_Area_WatchArea = 25,
    [TranslationKey("LandmarkObject_FireDepartment_Area_Floors")] FireDepartment_Area_Floors = 26,
    
    
    [TranslationKey("LandmarkObject_FireDepartment_Arrival_Platoon1")] FireDepartment_Arrival_Platoon1 = 27,
    [TranslationKey("LandmarkObject_FireDepartment_Arrival_Platoon2")] FireDepartment_Arrival_Platoon2 = 28,
    [TranslationKey("LandmarkObject_FireDepartment_Arrival_Rescue")] FireDepartment_Arrival_Rescue = 29,
    [TranslationKey("LandmarkObject_FireDepartment_Exit_ProfessionalFireDepartment")] FireDepartment_Exit_ProfessionalFireDepartment = 30,
    [TranslationKey("LandmarkObject_FireDepartment_Exit_VolunteerFireDepartment")] FireDepartment_Exit_VolunteerFireDepartment = 31,
    
    /// <summary>
    /// Each equipment section from Facp to Shevs opens with a NotAvailable member followed by a
    /// SeeObjectPlan member, then adds its own detail fields. Facp is the largest, spanning 32 to
    /// 37.
    /// </summary>
    [TranslationKey("LandmarkObject_FireDepartment_Facp_NotAvailable")] FireDepartment_Facp_NotAvailable = 32,
    [TranslationKey("LandmarkObject_FireDepartment_Facp_SeeObjectPlan")] FireDepartment_Facp_SeeObjectPlan = 33,
    [TranslationKey("LandmarkObject_FireDepartment_Facp_Number")] FireDepartment_Facp_Number = 34,
    [TranslationKey("LandmarkObject_FireDepartment_Facp_Fap")] FireDepartment_Facp_Fap = 35,
    [TranslationKey("LandmarkObject_FireDepartment_Facp_Fdios")] FireDepartment_Facp_Fdios = 36,
    [TranslationKey("LandmarkObject_FireDepartment_Facp_Notes")] FireDepartment_Facp_Notes = 37,
    
    [TranslationKey("LandmarkObject_FireDepartment_Fdkd_NotAvailable")] FireDepartment_Fdkd_NotAvailable = 38,
    [TranslationKey("LandmarkObject_FireDepartment_Fdkd_SeeObjectPlan")] FireDepartment_Fdkd_SeeObjectPlan = 39,
    [TranslationKey("LandmarkObject_FireDepartment_Fdkd_Notes")] FireDepartment_Fdkd_Notes = 40,
    
    [TranslationKey("LandmarkObject_FireDepartment_ReleaseElement_NotAvailable")] FireDepartment_ReleaseElement_NotAvailable = 41,
    [TranslationKey("LandmarkObject_FireDepartment_ReleaseElement_SeeObjectPlan")] FireDepartment_ReleaseElement_SeeObjectPlan = 42,
    [TranslationKey("LandmarkObject_FireDepartment_ReleaseElement_Notes")] FireDepartment_ReleaseElement_Notes = 43,
    
    [TranslationKey("LandmarkObject_FireDepartment_WetRiser_NotAvailable")] FireDepartment_WetRiser_NotAvailable = 44,
    [TranslationKey("LandmarkObject_FireDepartment_WetRiser_SeeObjectPlan")] FireDepartment_WetRiser_SeeObjectPlan = 45,
    [TranslationKey("LandmarkObject_FireDepartment_WetRiser_WallHydrantTypeF")] FireDepartment_WetRiser_WallHydrantTypeF = 46,
    
    [TranslationKey("LandmarkObject_FireDepartment_DryRiser_NotAvailable")] FireDepartment_DryRiser_NotAvailable = 47,
    [TranslationKey("LandmarkObject_FireDepartment_DryRiser_SeeObjectPlan")] FireDepartment_DryRiser_SeeObjectPlan = 48,
    [TranslationKey("LandmarkObject_FireDepartment_DryRiser_Withdrawal")] FireDepartment_DryRiser_Withdrawal = 49,
    [TranslationKey("LandmarkObject_FireDepartment_DryRiser_Feed")] FireDepartment_DryRiser_Feed = 50,
    
    [TranslationKey("LandmarkObject_FireDepartment_Sprinkler_NotAvailable")] FireDepartment_Sprinkler_NotAvailable = 51,
    [TranslationKey("LandmarkObject_FireDepartment_Sprinkler_SeeObjectPlan")] FireDepartment_Sprinkler_SeeObjectPlan = 52,
    [TranslationKey("LandmarkObject_FireDepartment_Sprinkler_Spz")] FireDepartment_Sprinkler_Spz = 53,
    
    [TranslationKey("LandmarkObject_FireDepartment_WaterWithdrawal_NotAvailable")] FireDepartment_WaterWithdrawal_NotAvailable = 54,
    [TranslationKey("LandmarkObject_FireDepartment_WaterWithdrawal_SeeObjectPlan")] FireDepartment_WaterWithdrawal_SeeObjectPlan = 55,
    [TranslationKey("LandmarkObject_FireDepartment_WaterWithdrawal_PublicFireWaterSupply")] FireDepartment_WaterWithdrawal_PublicFireWaterSupply = 56,
    [TranslationKey("LandmarkObject_FireDepartment_WaterWithdrawal_ExtinguishingWaterCistern")] FireDepartment_WaterWithdrawal_ExtinguishingWaterCistern = 57,
    
    [TranslationKey("LandmarkObject_FireDepartment_Shevs_NotAvailable")] FireDepartment_Shevs_NotAvailable = 58,
    [TranslationKey("LandmarkObject_FireDepartment_Shevs_SeeObjectPlan")] FireDepartment_Shevs_SeeObjectPlan = 59,
    [TranslationKey("LandmarkObject_FireDepartment_Shevs_Notes")] FireDepartment_Shevs_Notes = 60,
    
    [TranslationKey("LandmarkObject_FireDepartment_Other_NotAvailable")] FireDepartment_Other_NotAvailable = 61,
    /// <summary>
    /// This member and the Rescue_Departments_Item (95) and Documents_Documents_Item (119) members
    /// are the only three in the enum without a TranslationKey.
    /// </summary>
    FireDepartment_Other_Item = 62,
    
    //PreventiveFP
    [TranslationKey("LandmarkObjectPreventiveFP_CreationDate")] PreventiveFp_PlanStatus_CreationDate = 63,
    /// <summary>
    /// The PreventiveFp members span 63 to 89. Their keys use the LandmarkObjectPreventiveFP
    /// prefix, or LandmarkObjectPreventiveFPDistributorList for the three distributor fields,
    /// instead of LandmarkObject_.
    /// </summary>
    [TranslationKey("LandmarkObjectPreventiveFP_RevisionStatus")] PreventiveFp_PlanStatus_RevisionStatus = 64,
    [TranslationKey("LandmarkObjectPreventiveFP_Creator")] PreventiveFp_PlanStatus_Creator = 65,
    [TranslationKey("LandmarkObjectPreventiveFP_NextRevision")] PreventiveFp_PlanStatus_NextRevision = 66,
    
    [TranslationKey("LandmarkObjectPreventiveFPDistributorList_Who")] PreventiveFp_Distributor_Who = 67,
    [TranslationKey("LandmarkObjectPreventiveFPDistributorList_Number")] PreventiveFp_Distributor_Number = 68,
    [TranslationKey("LandmarkObjectPreventiveFPDistributorList_Notes")] PreventiveFp_Distributor_Notes = 69,

    [TranslationKey("LandmarkObjectPreventiveFP_Staff")] PreventiveFp_Persons_Staff = 70,
    [TranslationKey("LandmarkObjectPreventiveFP_Guests")] PreventiveFp_Persons_Guests = 71,
    [TranslationKey("LandmarkObjectPreventiveFP_WorkingHours")] PreventiveFp_Persons_WorkingHours = 72,
    
    [TranslationKey("LandmarkObjectPreventiveFP_FireWaterSupply")] PreventiveFp_FacilitiesForTheFireDepartment_FireWaterSupply = 73,
    [TranslationKey("LandmarkObjectPreventiveFP_FireWaterRetention")] PreventiveFp_FacilitiesForTheFireDepartment_FireWaterRetention = 74,
    [TranslationKey("LandmarkObjectPreventiveFP_FireFightingEquipment")] PreventiveFp_FacilitiesForTheFireDepartment_FireFightingEquipment = 75,
    [TranslationKey("LandmarkObjectPreventiveFP_FireAlarmSystem")] PreventiveFp_FacilitiesForTheFireDepartment_FireAlarmSystems = 76,
    [TranslationKey("LandmarkObjectPreventiveFP_FireDepartmentElevator")] PreventiveFp_FacilitiesForTheFireDepartment_FireDepartmentElevators = 77,
    
    [TranslationKey("LandmarkObjectPreventiveFP_Heating")] PreventiveFp_SpecialNotesOnEnergySupply_Heating = 78,
    [TranslationKey("LandmarkObjectPreventiveFP_Electricity")] PreventiveFp_SpecialNotesOnEnergySupply_Electricity = 79,
    [TranslationKey("LandmarkObjectPreventiveFP_WaterSupply")] PreventiveFp_SpecialNotesOnEnergySupply_WaterSupply = 80,
    [TranslationKey("LandmarkObjectPreventiveFP_GasSupply")] PreventiveFp_SpecialNotesOnEnergySupply_GasSupply = 81,
    [TranslationKey("LandmarkObjectPreventiveFP_OtherNotesOnHazardsTechnicalInstalations")] PreventiveFp_SpecialNotesOnEnergySupply_OtherNotesOnHazardsTechnicalInstalations = 82,
    
    [TranslationKey("LandmarkObjectPreventiveFP_VentilationSystem")] PreventiveFp_TechnicalBuildingEquipment_VentilationSystems = 83,
    [TranslationKey("LandmarkObjectPreventiveFP_Elevators")] PreventiveFp_TechnicalBuildingEquipment_Elevators = 84,
    [TranslationKey("LandmarkObjectPreventiveFP_FixedExtinguishingSystem")] PreventiveFp_TechnicalBuildingEquipment_FixedExtinguishingSystems = 85,

    [TranslationKey("LandmarkObjectPreventiveFP_LoadBearingComponents")] PreventiveFp_BuildingDescription_LoardBearingComponents = 86,
    [TranslationKey("LandmarkObjectPreventiveFP_PartitionWalls")] PreventiveFp_BuildingDescription_PartitionWalls = 87,
    [TranslationKey("LandmarkObjectPreventiveFP_Cellings")] PreventiveFp_BuildingDescription_Ceilings = 88,
    [TranslationKey("LandmarkObjectPreventiveFP_RoofStructureRoofSkin")] PreventiveFp_BuildingDescription_RoofStructureAndRoofSkin = 89,
    
    //RESCUE
    [TranslationKey("LandmarkObjectRescue_Sitting")] Rescue_EmergencyShelter_Sitting = 90,
    /// <summary>
    /// The Rescue members take 90 to 95, split into EmergencyShelter (90 to 93) and Departments (94
    /// and 95).
    /// </summary>
    [TranslationKey("LandmarkObjectRescue_Lying")] Rescue_EmergencyShelter_Lying = 91,
    [TranslationKey("LandmarkObjectRescue_Wheelchair")] Rescue_EmergencyShelter_Wheelchair = 92,
    [TranslationKey("LandmarkObjectRescue_CareLevel")] Rescue_EmergencyShelter_CareLevel = 93,
    
    [TranslationKey("LandmarkObjectRescue_TempNacaCapacity")] Rescue_Departments_TempNacaCapacity = 94,
    Rescue_Departments_Item = 95,

    //HAZARDS AND WATER
    [TranslationKey("LandmarkObject_Hazard_SpecialHazards_NotPresent")] Hazards_SpecialHazards_NotPresent = 96,
    /// <summary>
    /// The Hazards members run from 96 to 118, and the water section at the end of the range still
    /// carries the Hazards_ prefix.
    /// </summary>
    [TranslationKey("LandmarkObject_Hazard_SpecialHazards_GeneralHazardSymbol")] Hazards_SpecialHazards_GeneralHazardSymbol = 97,
    
    [TranslationKey("LandmarkObject_Hazard")] Hazards_Hazards_Hazard = 98,
    [TranslationKey("LandmarkObject_Hazard_SeeObjectPlan")] Hazards_Hazards_SeeObjectPlan = 99,
    [TranslationKey("LandmarkObject_Hazard_Notes")] Hazards_Hazards_Notes = 100,
    
    [TranslationKey("LandmarkObject_Hazard_Gas")] Hazards_Gas_Gas = 101,
    /// <summary>
    /// Hazards_Gas_SeeObjectPlan shares the key LandmarkObject_Hazard_SeeObjectPlan with
    /// Hazards_Hazards_SeeObjectPlan (99), although the two are different members with different
    /// values.
    /// </summary>
    [TranslationKey("LandmarkObject_Hazard_SeeObjectPlan")] Hazards_Gas_SeeObjectPlan = 102,
    [TranslationKey("LandmarkObject_Hazard_Gas_Notes")] Hazards_Gas_Gas_Notes = 103,
    
    /// <summary>
    /// The oil members here and the electricity members below begin with Hazard_ rather than
    /// Hazards_.
    /// </summary>
    [TranslationKey("LandmarkObject_Hazard_Oil")] Hazard_Oil_Oil = 104,
    [TranslationKey("LandmarkObject_Hazard_Oil_SeeObjectPlan")] Hazard_Oil_SeeObjectPlan = 105,
    [TranslationKey("LandmarkObject_Hazard_Oil_Notes")] Hazard_Oil_Notes = 106,
    
    [TranslationKey("LandmarkObject_Hazard_Electricity")] Hazard_Electricity_Electricity = 107,
    [TranslationKey("LandmarkObject_Hazard_Electricity_SeeObjectPlan")] Hazard_Electricity_SeeObjectPlan = 108,
    [TranslationKey("LandmarkObject_Hazard_Electricity_Notes")] Hazard_Electricity_Notes = 109,
    
    [TranslationKey("LandmarkObject_Hazard_DistrictHeating")] Hazards_Heating_DistrictHeating = 110,
    [TranslationKey("LandmarkObject_Hazard_Heating_SeeObjectPlan")] Hazards_Heating_SeeObjectPlan = 111,
    [TranslationKey("LandmarkObject_Hazard_Heating_Notes")] Hazards_Heating_Notes = 112,
    
    [TranslationKey("LandmarkObject_Hazard_AuxiliaryPower_PvPlant")] Hazards_AuxiliaryPower_PvPlant = 113,
    [TranslationKey("LandmarkObject_Hazard_AuxiliaryPower_SeeObjectPlan")] Hazards_AuxiliaryPower_SeeObjectPlan = 114,
    [TranslationKey("LandmarkObject_Hazard_AuxiliaryPower_Notes")] Hazards_AuxiliaryPower_Notes = 115,
    
    /// <summary>
    /// FreshWater's key uses the LandmarkObject_Water_ prefix, while the other two water members
    /// use LandmarkObject_Hazard_Water_.
    /// </summary>
    [TranslationKey("LandmarkObject_Water_FreshWater")] Hazards_Water_FreshWater = 116,
    [TranslationKey("LandmarkObject_Hazard_Water_SeeObjectPlan")] Hazards_Water_SeeObjectPlan = 117,
    [TranslationKey("LandmarkObject_Hazard_Water_Notes")] Hazards_Water_Notes = 118,
    
    //DOCUMENTS
    Documents_Documents_Item = 119, 
}
