/*
 * Error reactions with implicit values: AddCorrectRows is 0 and SkipAll is 1.
 */
namespace Common.Enums
{
    public enum IfErrorEnum
    {
        AddCorrectRows,
        SkipAll
    }
}
