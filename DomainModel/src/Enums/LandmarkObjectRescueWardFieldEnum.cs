/*
 * Lists the fields of a hospital ward entry, valued 1 to 9. All of them carry the same
 * HospitalWards key.
 */
using Common.Attributes;

namespace DomainModel.Enums;

public enum LandmarkObjectRescueWardFieldEnum
{
  [TranslationKey("LandmarkObjectRescue_HospitalWards")]
  Name = 1,

  [TranslationKey("LandmarkObjectRescue_HospitalWards")]
  IsICU,

  [TranslationKey("LandmarkObjectRescue_HospitalWards")]
  IsCPU,

  [TranslationKey("LandmarkObjectRescue_HospitalWards")]
  IsER,

  [TranslationKey("LandmarkObjectRescue_HospitalWards")]
  CapacityFirstLevel,

  [TranslationKey("LandmarkObjectRescue_HospitalWards")]
  CapacitySecondLevel,

  [TranslationKey("LandmarkObjectRescue_HospitalWards")]
  CapacityThirdLevel,

  [TranslationKey("LandmarkObjectRescue_HospitalWards")]
  CapacityInvolvedLevel,

  [TranslationKey("LandmarkObjectRescue_HospitalWards")]
  DateModified,
}
