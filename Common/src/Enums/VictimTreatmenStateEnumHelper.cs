using Common.Enums.EntityEnums;

namespace Common.Enums;

public static class VictimTreatmenStateEnumHelper
{
    /// <summary>
    /// Rules are checked in priority order. A dead triage or a hospital entry wins over any
    /// resource status. Returns null when the status is null or falls outside both ranges.
    /// </summary>
    public static VictimTreatmenStateEnum? Get(FMSResourceStatusEnum? fMSResourceStatusEnum, DateTime? hospitalEntryDate, VictimTriageEnum triageEnum)
    {
        // The hospital entry date is compared against UtcNow, so it is expected to be stored in
        // UTC. Only a date at or before the current moment matches.
        if (triageEnum == VictimTriageEnum.Dead || (hospitalEntryDate != null && hospitalEntryDate <= DateTime.UtcNow))
        {
            return VictimTreatmenStateEnum.DeadOrDeliveredToHospital;
        }
        else if (fMSResourceStatusEnum != null && fMSResourceStatusEnum >= FMSResourceStatusEnum.Status3 && fMSResourceStatusEnum <= FMSResourceStatusEnum.Status4)
        {
            return VictimTreatmenStateEnum.ResourceHasNotStartedYet;
        }
        else if (fMSResourceStatusEnum != null && fMSResourceStatusEnum >= FMSResourceStatusEnum.Status7)
        {
            return VictimTreatmenStateEnum.TreatmentStartedOrPatientIdIsSetOrCreatedInNida;
        }

        return null;
    }
}
