/*
 * Names the three distributor fields of preventive fire protection (who, number, notes), valued 1
 * to 3, each with a translation key.
 */
using Common.Attributes;

namespace DomainModel.Enums;

public enum LandmarkObjectPreventiveFPDistributorFieldEnum
{
  [TranslationKey("LandmarkObjectPreventiveFPDistributorFieldEnum_Who")]
  Who = 1,

  [TranslationKey("LandmarkObjectPreventiveFPDistributorFieldEnum_Number")]
  Number,

  [TranslationKey("LandmarkObjectPreventiveFPDistributorFieldEnum_Notes")]
  Notes,
}
