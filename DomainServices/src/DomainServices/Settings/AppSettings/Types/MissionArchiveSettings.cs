/*
 * Mission archiving is off by default, with DeleteAfterTimeInHours at 24 * 90 = 2160 hours.
 */
namespace DomainServices.Settings.AppSettings.Types
{
    public class MissionArchiveSettings
    {
        public int? DeleteAfterTimeInHours { get; set; } = 24 * 90;
        public bool Enabled { get; set; } = false;
    }
}
