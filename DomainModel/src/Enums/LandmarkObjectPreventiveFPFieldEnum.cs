/*
 * Lists the fields of a landmark object's preventive fire protection record and links each one to
 * a translation key through the TranslationKey attribute. The 32 members run in consecutive
 * blocks. Dates and people come first, then seven working-hours entries, then installations,
 * supplies, further systems and finally building structure. Each key repeats the member name after
 * the enum name, but as a literal string, so renaming a member does not change its key.
 */
using Common.Attributes;

namespace DomainModel.Enums;

public enum LandmarkObjectPreventiveFPFieldEnum
{
  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_CreationDate")]
  CreationDate = 1,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_RevisionStatusDate")]
  RevisionStatusDate,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_NextRevisionDate")]
  NextRevisionDate,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_Creator")]
  Creator,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_Staff")]
  Staff,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_Guests")]
  Guests,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_WorkingHoursMonday")]
  WorkingHoursMonday,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_WorkingHoursTuesday")]
  WorkingHoursTuesday,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_WorkingHoursWednesday")]
  WorkingHoursWednesday,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_WorkingHoursThursday")]
  WorkingHoursThursday,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_WorkingHoursFriday")]
  WorkingHoursFriday,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_WorkingHoursSaturday")]
  WorkingHoursSaturday,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_WorkingHoursSunday")]
  WorkingHoursSunday,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_FireWaterSupply")]
  FireWaterSupply,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_FireWaterRetention")]
  FireWaterRetention,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_SmokeAndHeatExtraction")]
  SmokeAndHeatExtraction,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_FireFightingEquipment")]
  FireFightingEquipment,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_FireAlarmSystem")]
  FireAlarmSystem,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_FireDepartmentElevator")]
  FireDepartmentElevator,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_FireDepartmentKeyDepot")]
  FireDepartmentKeyDepot,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_Heating")]
  Heating,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_Electricity")]
  Electricity,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_WaterSupply")]
  WaterSupply,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_GasSupply")]
  GasSupply,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_OtherNotesOnHazardsTechnicalInstalations")]
  OtherNotesOnHazardsTechnicalInstalations,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_VentilationSystem")]
  VentilationSystem,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_Elevators")]
  Elevators,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_FixedExtinguishingSystem")]
  FixedExtinguishingSystem,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_LoadBearingComponents")]
  LoadBearingComponents,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_PartitionWalls")]
  PartitionWalls,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_Cellings")]
  Cellings,

  [TranslationKey("LandmarkObjectPreventiveFPFieldEnum_RoofStructureRoofSkin")]
  RoofStructureRoofSkin,
}
