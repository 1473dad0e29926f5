/*
 * Three base point entries, Point, HqPoint and SupplyPoint, numbered 1 to 3. They share the same
 * head key, range and rect attributes and differ only in translation key and image.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [Base]
    public enum PointBaseEnum
    {
        [Tab]
        [TranslationKey("SE_point")]
        [Head("se_staff_root")]
        [Range(99, 157, 249, 219)]
        [Rect(30, 197.5, ResizerPosEnum.Center, SizeEnum.Center)]
        [Image("se_13_point")]
        Point = 1,
        [Tab]
        [Head("se_staff_root")]
        [Range(99, 157, 249, 219)]
        [Rect(30, 197.5, ResizerPosEnum.Center, SizeEnum.Center)]
        [TranslationKey("SE_HQ_point")]
        [Image("se_000_hq_point")]
        HqPoint = 2,
        [Tab]
        [Head("se_staff_root")]
        [Range(99, 157, 249, 219)]
        [Rect(30, 197.5, ResizerPosEnum.Center, SizeEnum.Center)]
        [TranslationKey("SE_Supply_point")]
        [Image("se_000_suply_point")]
        SupplyPoint = 3,
    }
}
