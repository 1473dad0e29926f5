/*
 * Lists the hazard fields of a landmark object and links each one to a translation key through the
 * TranslationKey attribute. Two general special-hazard entries come first. Six supply groups of
 * three follow: the supply itself, a see-object-plan entry and a notes entry. Each key is a fixed
 * string, so renaming a member leaves its key unchanged.
 */
using Common.Attributes;

namespace DomainModel.Enums;

public enum LandmarkObjectHazardFieldEnum
{
  [TranslationKey("LandmarkObjectHazardFieldEnum_SpecialHazardsNotPresent")]
  SpecialHazardsNotPresent = 1,

  [TranslationKey("LandmarkObjectHazardFieldEnum_SpecialHazardsGeneralHazardSymbol")]
  SpecialHazardsGeneralHazardSymbol,

  [TranslationKey("LandmarkObjectHazardFieldEnum_Gas")]
  Gas,

  [TranslationKey("LandmarkObjectHazardFieldEnum_GasSeeObjectPlan")]
  GasSeeObjectPlan,

  [TranslationKey("LandmarkObjectHazardFieldEnum_GasNotes")]
  GasNotes,

  [TranslationKey("LandmarkObjectHazardFieldEnum_Oil")]
  Oil,

  [TranslationKey("LandmarkObjectHazardFieldEnum_OilSeeObjectPlan")]
  OilSeeObjectPlan,

  [TranslationKey("LandmarkObjectHazardFieldEnum_OilNotes")]
  OilNotes,

  [TranslationKey("LandmarkObjectHazardFieldEnum_Electricity")]
  Electricity,

  [TranslationKey("LandmarkObjectHazardFieldEnum_ElectricitySeeObjectPlan")]
  ElectricitySeeObjectPlan,

  [TranslationKey("LandmarkObjectHazardFieldEnum_ElectricityNotes")]
  ElectricityNotes,

  [TranslationKey("LandmarkObjectHazardFieldEnum_DistrictHeating")]
  DistrictHeating,

  [TranslationKey("LandmarkObjectHazardFieldEnum_HeatingSeeObjectPlan")]
  HeatingSeeObjectPlan,

  [TranslationKey("LandmarkObjectHazardFieldEnum_HeatingNotes")]
  HeatingNotes,

  [TranslationKey("LandmarkObjectHazardFieldEnum_AuxiliaryPowerPvPlant")]
  AuxiliaryPowerPvPlant,

  [TranslationKey("LandmarkObjectHazardFieldEnum_AuxiliaryPowerSeeObjectPlan")]
  AuxiliaryPowerSeeObjectPlan,

  [TranslationKey("LandmarkObjectHazardFieldEnum_AuxiliaryPowerNotes")]
  AuxiliaryPowerNotes,

  [TranslationKey("LandmarkObjectHazardFieldEnum_FreshWater")]
  FreshWater,

  [TranslationKey("LandmarkObjectHazardFieldEnum_WaterSeeObjectPlan")]
  WaterSeeObjectPlan,

  [TranslationKey("LandmarkObjectHazardFieldEnum_WaterNotes")]
  WaterNotes,
}
