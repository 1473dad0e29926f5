/*
 * Seven file kinds numbered 1 to 7, ending with Other; zero names none.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum FileTypeEnum
    {
        Image = 1,
        Media = 2,
        Word = 3,
        PowerPoint = 4,
        Excel = 5,
        Pdf = 6,
        Other = 7,
    }
}
