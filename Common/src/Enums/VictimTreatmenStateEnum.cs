/*
 * Victim treatment states explicitly numbered 1 to 3.
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
public enum VictimTreatmenStateEnum
{
    ResourceHasNotStartedYet = 1,
    TreatmentStartedOrPatientIdIsSetOrCreatedInNida = 2,
    DeadOrDeliveredToHospital = 3
}
