/*
 * Note message filter values numbered 1 to 4, with Any as 2.
 */
namespace Common.Enums
{
    public enum NoteMessageStatusFilterEnum
    {
        NotViewed = 1,
        Any = 2,
        NotArchivated = 3,
        Delivered = 4
    }
}
