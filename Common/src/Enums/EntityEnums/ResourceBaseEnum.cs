/*
 * Three base resource entries numbered 1 to 3 that share one head key and the same rect. Their
 * range numbers and images differ, and HqResource's range starts at 136 where the other two start
 * at 106.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [Base]
    public enum ResourceBaseEnum
    {
        [Tab]
        [TranslationKey("SE_base_resource")]
        [Head("se_staff_3_root")]
        [Range(106, 128, 315, 170)]
        [Rect(35, 197.5, ResizerPosEnum.Center, SizeEnum.Center)]
        [Image("se_11_resource")]
        Resource = 1,
        [Tab]
        [TranslationKey("SE_supply_resource")]
        [Head("se_staff_3_root")]
        [Range(106, 133, 315, 140)]
        [Rect(35, 197.5, ResizerPosEnum.Center, SizeEnum.Center)]
        [Image("se_314_suply_resource")]
        SuplyResource = 2,
        [Tab]
        [TranslationKey("SE_hq_resource")]
        [Head("se_staff_3_root")]
        [Range(136, 128, 315, 140)]
        [Rect(35, 197.5, ResizerPosEnum.Center, SizeEnum.Center)]
        [Image("se_361_hq_resource")]
        HqResource = 3
    }
}
