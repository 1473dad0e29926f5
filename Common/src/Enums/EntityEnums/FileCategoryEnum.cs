/*
 * Ten file categories numbered 1 to 10 without gaps, marked GenerateClientEnum; zero, the default
 * value, matches none of them.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum FileCategoryEnum
    {
        DocumentArchive = 1,
        MessageAttachment = 2,
        HardDriveFiles = 3,
        PredefinedMapLayer = 4,
        MapImage = 5,
        Image = 6,
        LandmarkObjectDocument = 7,
        LandmarkObjectManagerTaskAttachment = 8,
        ReportLogo = 9,
        MapVideo = 10,
    }
}
