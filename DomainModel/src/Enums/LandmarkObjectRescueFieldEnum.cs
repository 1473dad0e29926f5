/*
 * Lists the rescue fields of a landmark object, valued 1 to 9. The key names a whole group rather
 * than a single field.
 */
using Common.Attributes;

namespace DomainModel.Enums;

public enum LandmarkObjectRescueFieldEnum
{
  [TranslationKey("LandmarkObjectRescue_TempNacaCapacity")]
  TemporaryCapacityChangeFirstLevel = 1,

  [TranslationKey("LandmarkObjectRescue_TempNacaCapacity")]
  TemporaryCapacityChangeSecondLevel,

  [TranslationKey("LandmarkObjectRescue_TempNacaCapacity")]
  TemporaryCapacityChangeThirdLevel,

  [TranslationKey("LandmarkObjectRescue_TempNacaCapacity")]
  TemporaryCapacityChangeInvolvedLevel,

  [TranslationKey("LandmarkObjectRescue_EmergencyShelter")]
  Sitting,

  [TranslationKey("LandmarkObjectRescue_EmergencyShelter")]
  Lying,

  [TranslationKey("LandmarkObjectRescue_EmergencyShelter")]
  Wheelchair,

  [TranslationKey("LandmarkObjectRescue_EmergencyShelter")]
  CareLevel,

  [TranslationKey("LandmarkObjectRescue_TempNacaCapacity")]
  DateModified,
}
