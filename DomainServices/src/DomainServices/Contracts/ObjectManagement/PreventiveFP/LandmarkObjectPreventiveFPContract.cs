/*
 * Converts between a stored preventive FP record and the contract, and fills empty fields with
 * values taken from other sections of the landmark object. The mapping constructor copies the
 * entity and flattens distributors and incident contacts into child contracts. It then runs the
 * default loaders, which only touch fields that are still null or empty. ToEntity builds a new
 * entity with new distributor and contact link objects. FillEntity copies only scalar fields onto
 * an existing entity and leaves keys and child collections to the caller. The distributor contract
 * at the end is the element type of Distributors.
 */
using Common;
using DomainServices.Contracts.Common;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DomainServices.Contracts.ObjectManagement.PreventiveFP
{
    /// <summary>
    /// Holds every editable value of one preventive FP record plus its contact choices; because
    /// numbers and dates are nullable, an absent value stays distinct from zero.
    /// </summary>
    public class LandmarkObjectPreventiveFPContract
    {
        /// <summary>
        /// Stays null when no record existed yet; neither ToEntity nor FillEntity writes it, so the
        /// entity's key comes from elsewhere.
        /// </summary>
        public Guid? Id { get; set; }

        public Guid LandmarkObjectId { get; set; }

        /// <summary>
        /// Contacts selected for this record, sorted by first name and then last name when loaded;
        /// ToEntity turns each one into a link entity by its Id.
        /// </summary>
        public List<LandmarkObjectContactContract> ContactsPersonIncident { get; set; }

        /// <summary>
        /// The pool of contacts offered for selection; it comes from the caller and is set even
        /// when no record exists.
        /// </summary>
        public List<LandmarkObjectContactContract> AvailableContactsPersonIncident { get; set; }

        public DateTime? CreationDate { get; set; }

        public DateTime? RevisionStatusDate { get; set; }

        public DateTime? NextRevisionDate { get; set; }

        public string Creator { get; set; }

        /// <summary>
        /// Null when the loaded entity's distributor collection was null, but an empty list when no
        /// entity was given.
        /// </summary>
        public List<LandmarkObjectPreventiveFPDistributorContract> Distributors { get; set; }

        public int? Staff { get; set; }

        /// <summary>
        /// If still null after loading, filled with the summed ward capacities from the landmark
        /// object's rescue section.
        /// </summary>
        public int? Guests { get; set; }

        public int? WorkingHoursMonday { get; set; }

        public int? WorkingHoursTuesday { get; set; }

        public int? WorkingHoursWednesday { get; set; }

        public int? WorkingHoursThursday { get; set; }

        public int? WorkingHoursFriday { get; set; }

        public int? WorkingHoursSaturday { get; set; }

        public int? WorkingHoursSunday { get; set; }

        public string FireWaterSupply { get; set; }

        public string FireWaterRetention { get; set; }

        public string SmokeAndHeatExtraction { get; set; }

        public string FireFightingEquipment { get; set; }

        public string FireAlarmSystem { get; set; }

        public string FireDepartmentElevator { get; set; }

        public string FireDepartmentKeyDepot { get; set; }

        public string Heating { get; set; }

        public string Electricity { get; set; }

        public string WaterSupply { get; set; }

        public string GasSupply { get; set; }

        public string OtherNotesOnHazardsTechnicalInstalations { get; set; }

        public string VentilationSystem { get; set; }

        public string Elevators { get; set; }

        public string FixedExtinguishingSystem { get; set; }

        public string LoadBearingComponents { get; set; }

        public string PartitionWalls { get; set; }

        public string Cellings { get; set; }

        public string RoofStructureRoofSkin { get; set; }

        /// <summary>
        /// Read only from the entity's LandmarkObject; neither ToEntity nor FillEntity writes it
        /// back.
        /// </summary>
        public string LandmarkObjectName { get; set; }

        /// <summary>
        /// Leaves every member null, including both lists; ToEntity then needs
        /// ContactsPersonIncident to be set first, since it enumerates it without a null check.
        /// </summary>
        public LandmarkObjectPreventiveFPContract()
        {
        }

        /// <summary>
        /// Maps an existing record, or null for one not yet created, into the contract; the
        /// landmark object id and available contacts always come from the arguments, not from the
        /// entity.
        /// </summary>
        public LandmarkObjectPreventiveFPContract(
            Guid landmarkObjectId,
            LandmarkObjectPreventiveFP landmarkObjectPreventiveFP,
            List<LandmarkObjectContactContract> landmarkObjectContacts)
        {
            this.AvailableContactsPersonIncident = landmarkObjectContacts;
            this.LandmarkObjectId = landmarkObjectId;
            // With no entity, only the two lists are initialised; Id and all other values stay
            // null, and no defaults are loaded.
            if (landmarkObjectPreventiveFP != null)
            {
                this.Id = landmarkObjectPreventiveFP.Id;
                this.Cellings = landmarkObjectPreventiveFP.Cellings;
                this.CreationDate = landmarkObjectPreventiveFP.CreationDate;
                this.Creator = landmarkObjectPreventiveFP.Creator;
                this.Electricity = landmarkObjectPreventiveFP.Electricity;
                this.Elevators = landmarkObjectPreventiveFP.Elevators;
                this.FireAlarmSystem = landmarkObjectPreventiveFP.FireAlarmSystem;
                this.FireDepartmentElevator = landmarkObjectPreventiveFP.FireDepartmentElevator;
                this.FireDepartmentKeyDepot = landmarkObjectPreventiveFP.FireDepartmentKeyDepot;
                this.FireFightingEquipment = landmarkObjectPreventiveFP.FireFightingEquipment;
                this.FireWaterRetention = landmarkObjectPreventiveFP.FireWaterRetention;
                this.FireWaterSupply = landmarkObjectPreventiveFP.FireWaterSupply;
                this.FixedExtinguishingSystem = landmarkObjectPreventiveFP.FixedExtinguishingSystem;
                this.GasSupply = landmarkObjectPreventiveFP.GasSupply;
                this.Guests = landmarkObjectPreventiveFP.Guests;
                this.Heating = landmarkObjectPreventiveFP.Heating;
                this.LoadBearingComponents = landmarkObjectPreventiveFP.LoadBearingComponents;
                this.NextRevisionDate = landmarkObjectPreventiveFP.NextRevisionDate;
                this.PartitionWalls = landmarkObjectPreventiveFP.PartitionWalls;
                this.RevisionStatusDate = landmarkObjectPreventiveFP.RevisionStatusDate;
                this.RoofStructureRoofSkin = landmarkObjectPreventiveFP.RoofStructureRoofSkin;
                this.OtherNotesOnHazardsTechnicalInstalations = landmarkObjectPreventiveFP.OtherNotesOnHazardsTechnicalInstalations;
                this.SmokeAndHeatExtraction = landmarkObjectPreventiveFP.SmokeAndHeatExtraction;
                this.Staff = landmarkObjectPreventiveFP.Staff;
                this.VentilationSystem = landmarkObjectPreventiveFP.VentilationSystem;
                this.WaterSupply = landmarkObjectPreventiveFP.WaterSupply;
                this.WorkingHoursFriday = landmarkObjectPreventiveFP.WorkingHoursFriday;
                this.WorkingHoursMonday = landmarkObjectPreventiveFP.WorkingHoursMonday;
                this.WorkingHoursSaturday = landmarkObjectPreventiveFP.WorkingHoursSaturday;
                this.WorkingHoursSunday = landmarkObjectPreventiveFP.WorkingHoursSunday;
                this.WorkingHoursThursday = landmarkObjectPreventiveFP.WorkingHoursThursday;
                this.WorkingHoursTuesday = landmarkObjectPreventiveFP.WorkingHoursTuesday;
                this.WorkingHoursWednesday = landmarkObjectPreventiveFP.WorkingHoursWednesday;
                // The null-conditional lets an entity loaded without its LandmarkObject still map;
                // the name is then left null.
                this.LandmarkObjectName = landmarkObjectPreventiveFP.LandmarkObject?.Name;
                // Each distributor keeps its Id here, although ToEntity drops it when mapping
                // back.
                this.Distributors = landmarkObjectPreventiveFP
                    .LandmarkObjectPreventiveFPDistributors?
                    .Select(
                        distributor => new LandmarkObjectPreventiveFPDistributorContract()
                        {
                            Notes = distributor.Notes,
                            Number = distributor.Number,
                            Who = distributor.Who,
                            Id = distributor.Id
                        })?
                    .ToList();
                // A null link collection yields a null list, because the second ?. carries the
                // null past the parenthesised projection. Each link's LandmarkObjectContact must
                // be loaded, since it is read without a check. Two contacts with the same first
                // name are ordered by last name.
                this.ContactsPersonIncident = (landmarkObjectPreventiveFP
                    .LandmarkObjectContactPersonIncidents?
                    .Select(x => new LandmarkObjectContactContract()
                    {
                        Id = x.LandmarkObjectContact.Id,
                        FirstName = x.LandmarkObjectContact.FirstName,
                        LastName = x.LandmarkObjectContact.LastName,
                        Name = x.LandmarkObjectContact.Name,
                        Title = x.LandmarkObjectContact.Title,
                        Function = x.LandmarkObjectContact.Function,
                        Notes = x.LandmarkObjectContact.Notes,
                        ContactType = x.LandmarkObjectContact.ContactType
                    }))?
                    .OrderBy(o => o.FirstName)
                    .ThenBy(o => o.LastName)
                    .ToList();
            }
            else
            {
                // Uses empty lists rather than null; ToEntity enumerates ContactsPersonIncident
                // without a null check, so it also works on a contract built from no entity.
                this.Distributors = new List<LandmarkObjectPreventiveFPDistributorContract>();
                this.ContactsPersonIncident = new List<LandmarkObjectContactContract>();
            }

            // Must run after the copy above: the loaders only fill fields that are still null or
            // empty, so stored values win over derived ones.
            this.LoadDefaultValues(landmarkObjectPreventiveFP);
        }

        /// <summary>
        /// Builds a new entity from the contract without copying Id; distributors become new child
        /// objects without their Ids, and each selected contact becomes a link that holds its
        /// contact Id.
        /// </summary>
        public LandmarkObjectPreventiveFP ToEntity()
        {
            var entity = new LandmarkObjectPreventiveFP()
            {
                Cellings = this.Cellings,
                CreationDate = this.CreationDate,
                Creator = this.Creator,
                Electricity = this.Electricity,
                Elevators = this.Elevators,
                FireAlarmSystem = this.FireAlarmSystem,
                FireDepartmentElevator = this.FireDepartmentElevator,
                FireDepartmentKeyDepot = this.FireDepartmentKeyDepot,
                FireFightingEquipment = this.FireFightingEquipment,
                FireWaterRetention = this.FireWaterRetention,
                FireWaterSupply = this.FireWaterSupply,
                FixedExtinguishingSystem = this.FixedExtinguishingSystem,
                GasSupply = this.GasSupply,
                Guests = this.Guests,
                Heating = this.Heating,
                LoadBearingComponents = this.LoadBearingComponents,
                NextRevisionDate = this.NextRevisionDate,
                PartitionWalls = this.PartitionWalls,
                RevisionStatusDate = this.RevisionStatusDate,
                RoofStructureRoofSkin = this.RoofStructureRoofSkin,
                OtherNotesOnHazardsTechnicalInstalations = this.OtherNotesOnHazardsTechnicalInstalations,
                SmokeAndHeatExtraction = this.SmokeAndHeatExtraction,
                Staff = this.Staff,
                VentilationSystem = this.VentilationSystem,
                WaterSupply = this.WaterSupply,
                WorkingHoursFriday = this.WorkingHoursFriday,
                WorkingHoursMonday = this.WorkingHoursMonday,
                WorkingHoursSaturday = this.WorkingHoursSaturday,
                WorkingHoursSunday = this.WorkingHoursSunday,
                WorkingHoursThursday = this.WorkingHoursThursday,
                WorkingHoursTuesday = this.WorkingHoursTuesday,
                WorkingHoursWednesday = this.WorkingHoursWednesday,
                LandmarkObjectId = this.LandmarkObjectId,

                LandmarkObjectPreventiveFPDistributors = this.Distributors?
                    .Select(
                        distributor => new LandmarkObjectPreventiveFPDistributor()
                        {
                            Notes = distributor.Notes,
                            Number = distributor.Number,
                            Who = distributor.Who
                        }).ToList(),
                LandmarkObjectContactPersonIncidents = this.ContactsPersonIncident
                    .Select(x => new LandmarkObjectContactIncidentPerson()
                    {
                        LandmarkObjectContactId = x.Id,
                        LandmarkObjectPreventiveFPId = this.LandmarkObjectId
                    })
                    .ToList()
            };

            return entity;
        }

        /// <summary>
        /// Copies only the scalar fields onto an existing entity; Id, LandmarkObjectId,
        /// distributors and contact links are left untouched, so a caller that changes those lists
        /// must sync them itself.
        /// </summary>
        public void FillEntity(LandmarkObjectPreventiveFP landmarkObjectPreventiveFP)
        {
            landmarkObjectPreventiveFP.Cellings = this.Cellings;
            landmarkObjectPreventiveFP.CreationDate = this.CreationDate;
            landmarkObjectPreventiveFP.Creator = this.Creator;
            landmarkObjectPreventiveFP.Electricity = this.Electricity;
            landmarkObjectPreventiveFP.Elevators = this.Elevators;
            landmarkObjectPreventiveFP.FireAlarmSystem = this.FireAlarmSystem;
            landmarkObjectPreventiveFP.FireDepartmentElevator = this.FireDepartmentElevator;
            landmarkObjectPreventiveFP.FireDepartmentKeyDepot = this.FireDepartmentKeyDepot;
            landmarkObjectPreventiveFP.FireFightingEquipment = this.FireFightingEquipment;
            landmarkObjectPreventiveFP.FireWaterRetention = this.FireWaterRetention;
            landmarkObjectPreventiveFP.FireWaterSupply = this.FireWaterSupply;
            landmarkObjectPreventiveFP.FixedExtinguishingSystem = this.FixedExtinguishingSystem;
            landmarkObjectPreventiveFP.GasSupply = this.GasSupply;
            landmarkObjectPreventiveFP.Guests = this.Guests;
            landmarkObjectPreventiveFP.Heating = this.Heating;
            landmarkObjectPreventiveFP.LoadBearingComponents = this.LoadBearingComponents;
            landmarkObjectPreventiveFP.NextRevisionDate = this.NextRevisionDate;
            landmarkObjectPreventiveFP.PartitionWalls = this.PartitionWalls;
            landmarkObjectPreventiveFP.RevisionStatusDate = this.RevisionStatusDate;
            landmarkObjectPreventiveFP.RoofStructureRoofSkin = this.RoofStructureRoofSkin;
            landmarkObjectPreventiveFP.OtherNotesOnHazardsTechnicalInstalations = this.OtherNotesOnHazardsTechnicalInstalations;
            landmarkObjectPreventiveFP.SmokeAndHeatExtraction = this.SmokeAndHeatExtraction;
            landmarkObjectPreventiveFP.Staff = this.Staff;
            landmarkObjectPreventiveFP.VentilationSystem = this.VentilationSystem;
            landmarkObjectPreventiveFP.WaterSupply = this.WaterSupply;
            landmarkObjectPreventiveFP.WorkingHoursFriday = this.WorkingHoursFriday;
            landmarkObjectPreventiveFP.WorkingHoursMonday = this.WorkingHoursMonday;
            landmarkObjectPreventiveFP.WorkingHoursSaturday = this.WorkingHoursSaturday;
            landmarkObjectPreventiveFP.WorkingHoursSunday = this.WorkingHoursSunday;
            landmarkObjectPreventiveFP.WorkingHoursThursday = this.WorkingHoursThursday;
            landmarkObjectPreventiveFP.WorkingHoursTuesday = this.WorkingHoursTuesday;
            landmarkObjectPreventiveFP.WorkingHoursWednesday = this.WorkingHoursWednesday;
        }

        /// <summary>
        /// Runs only when an entity is given, since every default is read from the entity's
        /// LandmarkObject. The three loaders write disjoint fields, so their order does not change
        /// the result. Because FillEntity and ToEntity copy these fields, a derived default is
        /// saved like an entered value if the contract goes back through them.
        /// </summary>
        private void LoadDefaultValues(LandmarkObjectPreventiveFP landmarkObjectPreventiveFP)
        {
            if (landmarkObjectPreventiveFP != null)
            {
                SetLandmarkObjectFireDepartmentDefaultValues(landmarkObjectPreventiveFP);
                SetLandmarkObjectHazardDefaultValues(landmarkObjectPreventiveFP);
                SetLandmarkObjectRescueDefaultValues(landmarkObjectPreventiveFP);
            }
        }

        /// <summary>
        /// Sets Guests to the total capacity of all rescue wards, counting the first, second, third
        /// and involved levels of each ward. For example, wards with capacities 10, 5, 0, 2 and 3,
        /// 0, 0, 0 give 17 + 3 = 20.
        /// </summary>
        private void SetLandmarkObjectRescueDefaultValues(LandmarkObjectPreventiveFP landmarkObjectPreventiveFP)
        {
            // Uses is null, so a stored Guests of zero is kept; a missing LandmarkObject, rescue
            // section or ward list leaves Guests null, while an empty ward list sets it to 0.
            if (Guests is null && landmarkObjectPreventiveFP
                .LandmarkObject
                ?.LandmarkObjectRescue
                ?.LandmarkObjectRescueWards != null)
            {
                Guests = landmarkObjectPreventiveFP
                    .LandmarkObject
                    .LandmarkObjectRescue
                    .LandmarkObjectRescueWards
                    .Sum(s =>
                        s.CapacityFirstLevel +
                        s.CapacitySecondLevel +
                        s.CapacityThirdLevel +
                        s.CapacityInvolvedLevel);
            }
        }

        /// <summary>
        /// Fills Electricity, WaterSupply and GasSupply from the hazard section's notes, each only
        /// when the contract value is null or empty; a value that is only whitespace counts as
        /// filled and is kept.
        /// </summary>
        private void SetLandmarkObjectHazardDefaultValues(LandmarkObjectPreventiveFP landmarkObjectPreventiveFP)
        {
            // A missing LandmarkObject or hazard section skips all three, leaving the fields as
            // loaded.
            if (landmarkObjectPreventiveFP.LandmarkObject?.LandmarkObjectHazard != null)
            {
                if (string.IsNullOrEmpty(Electricity))
                {
                    Electricity = landmarkObjectPreventiveFP.LandmarkObject.LandmarkObjectHazard.ElectricityNotes;
                }

                if (string.IsNullOrEmpty(WaterSupply))
                {
                    WaterSupply = landmarkObjectPreventiveFP.LandmarkObject.LandmarkObjectHazard.WaterNotes;
                }

                if (string.IsNullOrEmpty(GasSupply))
                {
                    GasSupply = landmarkObjectPreventiveFP.LandmarkObject.LandmarkObjectHazard.GasNotes;
                }
            }
        }

        /// <summary>
        /// Fills five fields from the landmark object's fire department section, each only when the
        /// contract value is null or empty. Three of them are composed by FormatCompoundText.Format
        /// from several section fields in the listed order, and two are copied directly.
        /// </summary>
        private void SetLandmarkObjectFireDepartmentDefaultValues(LandmarkObjectPreventiveFP landmarkObjectPreventiveFP)
        {
            // Without a LandmarkObject or fire department section, no field here changes.
            if (landmarkObjectPreventiveFP.LandmarkObject?.LandmarkObjectFireDepartment != null)
            {
                if (string.IsNullOrEmpty(FireWaterSupply))
                {
                    // Combines the public fire water supply and extinguishing water cistern
                    // withdrawal values, passing a space and false as the first two arguments.
                    FireWaterSupply = FormatCompoundText.Format(" ", false, new string[]
                    {
                        landmarkObjectPreventiveFP.LandmarkObject.LandmarkObjectFireDepartment.WaterWithdrawalPublicFireWaterSupply,
                        landmarkObjectPreventiveFP.LandmarkObject.LandmarkObjectFireDepartment.WaterWithdrawalExtinguishingWaterCistern
                    });
                }

                if (string.IsNullOrEmpty(FireFightingEquipment))
                {
                    // Combines the dry riser withdrawal, dry riser feed and wet riser wall hydrant
                    // values in that order.
                    FireFightingEquipment = FormatCompoundText.Format(" ", false, new string[]
                    {
                        landmarkObjectPreventiveFP.LandmarkObject.LandmarkObjectFireDepartment.DryRiserWithdrawal,
                        landmarkObjectPreventiveFP.LandmarkObject.LandmarkObjectFireDepartment.DryRiserFeed,
                        landmarkObjectPreventiveFP.LandmarkObject.LandmarkObjectFireDepartment.WetRiserWallHydrantTypeF,
                    });
                }

                if (string.IsNullOrEmpty(FireAlarmSystem))
                {
                    // Combines five section fields in this order; FdkdNotes is one of them and is
                    // also copied alone into FireDepartmentKeyDepot below.
                    FireAlarmSystem = FormatCompoundText.Format(" ", false, new string[]
                    {
                        landmarkObjectPreventiveFP.LandmarkObject.LandmarkObjectFireDepartment.FacpFap,
                        landmarkObjectPreventiveFP.LandmarkObject.LandmarkObjectFireDepartment.FacpFdios,
                        landmarkObjectPreventiveFP.LandmarkObject.LandmarkObjectFireDepartment.FacpNotes,
                        landmarkObjectPreventiveFP.LandmarkObject.LandmarkObjectFireDepartment.FdkdNotes,
                        landmarkObjectPreventiveFP.LandmarkObject.LandmarkObjectFireDepartment.ReleaseElementNotes,
                    });
                }

                // Copied as is, so it stays null when the section's FdkdNotes is null.
                if (string.IsNullOrEmpty(FireDepartmentKeyDepot))
                {
                    FireDepartmentKeyDepot = landmarkObjectPreventiveFP.LandmarkObject.LandmarkObjectFireDepartment.FdkdNotes;
                }

                // Taken straight from ShevsNotes, without composition.
                if (string.IsNullOrEmpty(SmokeAndHeatExtraction))
                {
                    SmokeAndHeatExtraction = landmarkObjectPreventiveFP.LandmarkObject.LandmarkObjectFireDepartment.ShevsNotes;
                }
            }
        }
    }

    /// <summary>
    /// One distributor row of a preventive FP record; Number is a plain int, so it cannot be left
    /// empty the way the record's nullable counts can.
    /// </summary>
    public class LandmarkObjectPreventiveFPDistributorContract
    {
        /// <summary>
        /// Filled when read from an entity; ToEntity does not pass it on, so distributors mapped
        /// back carry no Id from here.
        /// </summary>
        public Guid? Id { get; set; }

        public string Who { get; set; }

        public int Number { get; set; }

        public string Notes { get; set; }
    }
}
