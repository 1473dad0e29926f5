/*
 * Names the three fields of one hazard item, numbered 1 to 3, each with a translation key.
 */
using Common.Attributes;

namespace DomainModel.Enums;

public enum LandmarkObjectHazardInnerItemFieldEnum
{
  [TranslationKey("LandmarkObjectHazardInnerItemFieldEnum_Header")]
  Hazard = 1,

  [TranslationKey("LandmarkObjectHazardInnerItemFieldEnum_Notes")]
  Notes,

  [TranslationKey("LandmarkObjectHazardInnerItemFieldEnum_SeeObjectPlan")]
  SeeObjectPlan,
}
