/*
 * One base person entry, Person = 1. Its attributes supply a tab marker, translation key, image,
 * head key, a range of four numbers and two rect layouts.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [Base]
    public enum PersonBaseEnum
    {
        [Tab]
        [TranslationKey("SE_person")]
        [Image("se_14_person")]
        [Head("se_staff_root")]
        [Range(104, 187, 195, 202)]
        [Rect(30, 197.5, ResizerPosEnum.Center, SizeEnum.Center)]
        [Rect(271, 355, ResizerPosEnum.TL, SizeEnum.Standard)]
        Person = 1,
    }
}
