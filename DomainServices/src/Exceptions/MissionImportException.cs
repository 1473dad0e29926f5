/*
 * Wraps any failure during mission import, keeping the mission's Guid and global id next to the
 * original exception, which becomes the inner exception.
 */
namespace Exceptions;

public class MissionImportException : Exception
{
    public Guid MissionId { get; set; }
    public string GlobalId { get; set; }

    public MissionImportException(Guid missionId, string globalId, Exception ex) : base("Mission import failed", ex)
    {
        MissionId = missionId;
        GlobalId = globalId;
    }
}
