/*
 * Two attachment size limits in megabytes: one for messages, one for landmark object tasks.
 */
namespace DomainServices.Settings.Sites.Types
{
    public class MaximumAttachmentSizeFromLocalDriveSetting
    {
        public int MessageTotalLimitInMegabytes { get; set; }
        public int LandmarkObjectTaskTotalLimitInMegabytes { get; set; }
    }
}
