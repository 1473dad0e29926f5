/*
 * Lists the danger-group base symbols, each with a tab marker, a translation key, one Rect
 * attribute with the BL resizer, and an image. The Rect arguments fall into three groups: Danger
 * and Cause share Rect(290, 145) and the same Range, the damage and blocked symbols share
 * Rect(290, 105), and the three fire symbols share Rect(249, 72).
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [Base]
    public enum DangerBaseEnum
    {

        /// <summary>
        /// Danger here and BackSymbolEnum.Danger have identical key, Range, Rect and image, but the
        /// value is 1 here and 23 there.
        /// </summary>
        [Tab]
        [TranslationKey("dangerGroup")]
        [Range(115f, 179f, 204f, 175f)]
        [Rect(290f, 145f, resizerPos: ResizerPosEnum.BL, size: SizeEnum.Standard)]
        [Image("se_18_danger")]
        Danger = 1,

        [Tab]
        [TranslationKey("SE_cause")]
        [Range(115f, 179f, 204f, 175f)]
        [Rect(290f, 145f, resizerPos: ResizerPosEnum.BL, size: SizeEnum.Standard)]
        [Image("se_17_cause")]
        Cause = 2,


        /// <summary>
        /// Demage1 to Blocked2 have no Range and keep only the first Rect argument of Danger and
        /// Cause, 290, with the second argument changed to 105.
        /// </summary>
        [Tab]
        [TranslationKey("SE_demage1")]
        [Rect(290f, 105f, resizerPos: ResizerPosEnum.BL, size: SizeEnum.Standard)]
        [Image("se_19_demag1")]
        Demage1 = 3,


        [Tab]
        [Rect(290f, 105f, resizerPos: ResizerPosEnum.BL, size: SizeEnum.Standard)]
        [TranslationKey("SE_demage2")]
        [Image("se_19_demag2")]
        Demage2 = 4,


        [Tab]
        [Rect(290f, 105f, resizerPos: ResizerPosEnum.BL, size: SizeEnum.Standard)]
        [TranslationKey("SE_demage3")]
        [Image("se_19_demag3")]
        Demage3 = 5,


        [Tab]
        [Rect(290f, 105f, resizerPos: ResizerPosEnum.BL, size: SizeEnum.Standard)]
        [TranslationKey("SE_blocked1")]
        [Image("se_19_blocked1")]
        Blocked1 = 6,


        [Tab]
        [Rect(290f, 105f, resizerPos: ResizerPosEnum.BL, size: SizeEnum.Standard)]
        [TranslationKey("SE_blocked2")]
        [Image("se_19_blocked2")]
        Blocked2 = 7,


        /// <summary>
        /// The fire symbols change both Rect arguments, to 249 and 72.
        /// </summary>
        [Tab]
        [Rect(249f, 72f, resizerPos: ResizerPosEnum.BL, size: SizeEnum.Standard)]
        [TranslationKey("SE_fireGroup1")]
        [Image("se_19_fire1")]
        Fire1 = 8,


        [Tab]
        [Rect(249f, 72f, resizerPos: ResizerPosEnum.BL, size: SizeEnum.Standard)]
        [TranslationKey("SE_fireGroup2")]
        [Image("se_19_fire2")]
        Fire2 = 9,


        [Tab]
        [Rect(249f, 72f, resizerPos: ResizerPosEnum.BL, size: SizeEnum.Standard)]
        [TranslationKey("SE_fireGroup3")]
        [Image("se_19_fire3")]
        Fire3 = 10,

    }
}
