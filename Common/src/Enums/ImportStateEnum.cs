/*
 * Progress states of an import, with no GenerateClientEnum attribute.
 */
namespace Enums;

public enum ImportStateEnum
{
    Started = 0,
    Completed = 1,
    Failed = 2
}
