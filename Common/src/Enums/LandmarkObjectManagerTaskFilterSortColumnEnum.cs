/*
 * Sort columns for landmark object manager tasks, numbered 1 to 7 from Status to DateModified.
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
public enum LandmarkObjectManagerTaskFilterSortColumnEnum
{
    Status = 1,
    Number = 2,
    Tab = 3,
    SectionSubsection = 4,
    Sender = 5,
    Recipient = 6,
    DateModified = 7
}
