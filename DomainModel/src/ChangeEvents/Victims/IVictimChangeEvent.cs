/*
 * Contract for a victim snapshot used as a change event: number and names, the triage state with
 * its previous values, map addresses, transport and doctor resource names with their previous
 * values, sector, destination, treatment data and the owning mission. Every member is read-write,
 * so an implementer such as VictimChangeEvent can be filled field by field.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using System;

namespace DomainModel.ChangeEvents.Victims
{
    public interface IVictimChangeEvent
    {
        Guid Id { get; set; }
        int Number { get; set; }
        string NumberPrefix { get; set; }
        bool IsFavourite { get; set; }
        /// <summary>
        /// Image-backed enum values are wrapped in EnumImageContract rather than exposed as raw
        /// enums.
        /// </summary>
        EnumImageContract<VictimTransportTypeEnum> TransportType { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string TriageModifiedByUser { get; set; }
        DateTime TriageDate { get; set; }
        DateTime FoundAtDate { get; set; }
        VictimTriageEnum TriageEnum { get; set; }
        string CollectionPointTriageName { get; set; }
        /// <summary>
        /// The Previous members describe an earlier state; VictimChangeEvent leaves
        /// PreviousTriageEnum null and the previous names empty when no earlier record is given.
        /// </summary>
        VictimTriageEnum? PreviousTriageEnum { get; set; }
        string PreviousCollectionPointTriageName { get; set; }
        EnumImageContract<TimelineLocationSymbolEnum> TimelineLocationSymbol { get; set; }
        EnumImageContract<VictimGenderAgeEnum> GenderAge { get; set; }
        EnumImageContract<VictimAgeEnum> Age { get; set; }
        EnumImageContract<GenderEnum> Gender { get; set; }
        string CurrentMapAddress { get; set; }
        string FoundAtMapAddress { get; set; }
        string TransportResourceName { get; set; }
        string DoctorResourceName { get; set; }
        string PreviousTransportResourceName { get; set; }
        string PreviousDoctorResourceName { get; set; }
        string SectorName { get; set; }
        Guid? SectorId { get; set; }
        string Destination { get; set; }
        VictimTreatmenStateEnum? TreatmenStateEnum { get; set; }
        bool IsIcuNeeded { get; set; }
        string PreviousDestination { get; set; }
        string Diagnose { get; set; }
        DateTime? TreatmentDate { get; set; }
        string RescueProtocolUrl { get; set; }
        Guid? MissionId { get; set; }
        int? MissionYearId { get; set; }
        DateTime MissionStartDate { get; set; }
        bool IsParentMission { get; set; }
    }
}
