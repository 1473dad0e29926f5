
/*
 * Deletion switch for locked missions, off by default, with Days starting at 0.
 */
namespace DomainServices.Settings.Sites.Types
{
    public class DeleteLockedMissionsSetting
    {
        public bool IsDeleteLockedMissionsEnabled { get; set; } = false;
        public int Days { get; set; } = 0;
    }
}
