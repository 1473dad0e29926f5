/*
 * Error reactions with implicit values: Overwrite is 0 and Skip is 1.
 */
namespace Common.Enums
{
    public enum ReactionIfErrorEnum
    {
        Overwrite, Skip
    }
}
