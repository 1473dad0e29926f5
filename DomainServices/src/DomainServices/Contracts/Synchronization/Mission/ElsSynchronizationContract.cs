/*
 * Links an ELS mission to a local mission, with an optional generated map and a modification time,
 * all fixed at construction.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Synchronization.Mission;

public class ElsSynchronizationContract
{
    public Guid ElsMissionId { get; }
    public Guid MissionId { get; }
    public Guid? GeneratedMapId { get; }
    public DateTime DateModified { get; }
    public ElsSynchronizationContract(Guid elsMissionId, Guid missionId, Guid? generatedMapId, DateTime dateModified)
    {
        ElsMissionId = elsMissionId;
        MissionId = missionId;
        DateModified = dateModified;
        GeneratedMapId = generatedMapId;
    }
}
