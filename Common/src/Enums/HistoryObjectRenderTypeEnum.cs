/*
 * Render kinds for history objects, numbered 1 to 13, with 3 unassigned between Checkbox 2 and
 * Symbol 4.
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
public enum HistoryObjectRenderTypeEnum
{
    Normal = 1,
    Checkbox = 2,
    Symbol = 4,
    RescueWard = 5,
    RescueTemporary = 6,
    RescueData = 7,
    Image = 8,
    Enum = 9,
    SelectList = 10,
    ObjectStatus = 11,
    CheckboxListSplit = 12,
    RadioButtonList = 13
};
