/*
 * Flattens a Victim entity and up to three optional history records into one snapshot, all inside
 * the constructor. Current values come from the victim and its navigations. firstTriage sets only
 * FoundAtDate, previousTriage sets the previous triage enum and collection point name, and
 * previousVictimHistory sets the previous transport, doctor and destination values. A null
 * navigation or a missing record turns a name into an empty string rather than null, and enum
 * values are wrapped through EnumImageContract.Get.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using System.Linq;

namespace DomainModel.ChangeEvents.Victims
{
    public class VictimChangeEvent : IVictimChangeEvent
    {
        public System.Guid Id { get; set; }


        public int Number { get; set; }


        public string NumberPrefix { get; set; } 


        public bool IsFavourite { get; set; }

        public EnumImageContract<VictimTransportTypeEnum> TransportType { get; set; }


        public string FirstName { get; set; }


        public string LastName { get; set; }




        public string TriageModifiedByUser { get; set; }


        public System.DateTime TriageDate { get; set; }


        public System.DateTime FoundAtDate { get; set; }

        public VictimTriageEnum TriageEnum { get; set; }


        public string CollectionPointTriageName { get; set; }

        public VictimTriageEnum? PreviousTriageEnum { get; set; }


        public string PreviousCollectionPointTriageName { get; set; }


        public EnumImageContract<TimelineLocationSymbolEnum> TimelineLocationSymbol { get; set; }


        public EnumImageContract<VictimGenderAgeEnum> GenderAge { get; set; }


        public EnumImageContract<VictimAgeEnum> Age { get; set; }


        public EnumImageContract<GenderEnum> Gender { get; set; }


        public string CurrentMapAddress { get; set; }


        public string FoundAtMapAddress { get; set; }



        public string TransportResourceName { get; set; }


        public string DoctorResourceName { get; set; }


        public string PreviousTransportResourceName { get; set; }


        public string PreviousDoctorResourceName { get; set; }


        public string SectorName { get; set;  }


        public System.Guid? SectorId { get; set; }


        public string Destination { get; set; }

        public VictimTreatmenStateEnum? TreatmenStateEnum { get; set; }


        public bool IsIcuNeeded { get; set; }


        public string PreviousDestination { get; set; }


        public string Diagnose { get; set; }


        public System.DateTime? TreatmentDate { get; set; }

        public string RescueProtocolUrl { get; set; }
        public System.Guid? MissionId { get; set; }
        public int? MissionYearId { get; set; }
        public System.DateTime MissionStartDate { get; set; }
        public bool IsParentMission { get; set; }

        /// <summary>
        /// victim is dereferenced at once and must not be null; each history argument is optional,
        /// and leaving it null changes only the fields that read from it.
        /// </summary>
        public VictimChangeEvent(Victim victim, VictimTriageHistory firstTriage = null, 
            VictimTriageHistory previousTriage = null, VictimHistory previousVictimHistory=null)
        {
            Id = victim.Id;
            Number = victim.Number;
            NumberPrefix = victim.NumberPrefix;
            // IsFavourite and TriageModifiedByUser are not read from the victim; the constructor
            // always sets them to false and an empty string.
            IsFavourite = false;
            TransportType = EnumImageContract<VictimTransportTypeEnum>.Get(victim.TransportTypeEnum);
            FirstName = victim.FirstName;
            LastName = victim.LastName;
            TriageModifiedByUser = "";
            TriageDate = victim.TriageDate;
            // The found date falls back to the current triage date, so without firstTriage
            // FoundAtDate equals TriageDate.
            FoundAtDate = firstTriage != null? firstTriage.DateCreated : victim.TriageDate;
            TriageEnum = victim.TriageEnum;
            CollectionPointTriageName = victim.CollectionPointTriage != null ? victim.CollectionPointTriage.Name : string.Empty;
            // Without previousTriage the previous enum stays null, but the previous collection
            // point name becomes an empty string; it is also empty when previousTriage has no
            // collection point.
            PreviousTriageEnum = previousTriage?.TriageEnum;
            PreviousCollectionPointTriageName = previousTriage?.CollectionPointTriage != null ? previousTriage.CollectionPointTriage.Name : string.Empty;
            TimelineLocationSymbol = EnumImageContract<TimelineLocationSymbolEnum>.Get(victim.TimelineLocationSymbolEnum);
            GenderAge = EnumImageContract<VictimGenderAgeEnum>.Get(victim.GenderAgeEnum);
            Age = EnumImageContract<VictimAgeEnum>.Get(victim.AgeEnum);
            Gender = EnumImageContract<GenderEnum>.Get(victim.GenderEnum);
            CurrentMapAddress = victim.CurrentMapAddress;
            FoundAtMapAddress = victim.FoundAtMapAddress;
            TransportResourceName = victim.TransportResource != null ? victim.TransportResource.Name : string.Empty;
            DoctorResourceName = victim.DoctorResource != null ? victim.DoctorResource.Name : string.Empty;
            // The double null-conditional covers both a missing history and a history with no
            // victim; either case gives an empty name.
            PreviousTransportResourceName = previousVictimHistory?.Victim?.TransportResource != null ? previousVictimHistory.Victim.TransportResource.Name : string.Empty;
            PreviousDoctorResourceName = previousVictimHistory?.Victim?.DoctorResource != null ? previousVictimHistory.Victim.DoctorResource.Name : string.Empty;
            // A victim without a sector gets an empty sector name.
            SectorName = victim.Sector != null ? victim.Sector.Name : string.Empty;
            SectorId = victim.SectorId;
            Destination = victim.Destination;

            // Treatment state is computed by VictimTreatmenStateEnumHelper.Get from the transport
            // resource's InMissionFMSStatusEnum, which is null when no transport resource is set,
            // together with the hospital entry date and the triage.
            TreatmenStateEnum = VictimTreatmenStateEnumHelper.Get(victim.TransportResource?.InMissionFMSStatusEnum,
                victim.HospitalEntryDate, victim.TriageEnum);

            IsIcuNeeded = victim.IsICUNeeded;
            // Only previousVictimHistory itself is null-checked here, so a history that is passed
            // in must have its Victim set before Destination is read.
            PreviousDestination = previousVictimHistory != null ? previousVictimHistory.Victim.Destination : string.Empty;
            Diagnose = victim.Diagnose;
            // TreatmentDate is not taken from the victim and always starts as null.
            TreatmentDate = default(System.DateTime?);
            RescueProtocolUrl = victim.RescueProtocolUrl;
            MissionId = victim.MissionId;
            // Without a mission, MissionYearId is null and MissionStartDate falls back to
            // default(DateTime), which is DateTime.MinValue.
            MissionYearId = victim.Mission?.YearId;
            MissionStartDate = victim.Mission?.StartDate ?? default;
            // True only when a mission is loaded and has child missions. ChildMissions must be
            // loaded or non-null.
            IsParentMission = victim.Mission != null && victim.Mission.ChildMissions.Any();
        }


    }
}
