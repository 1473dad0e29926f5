/*
 * Carries the fire department details of one landmark object: area, exit and arrival texts, then
 * several equipment sections, plus a list of other items. Most sections pair a NotAvailable flag
 * and a SeeObjectPlan flag with free-text fields. UpdateEntity writes the scalar values onto an
 * existing entity and returns that same instance.
 */
using DomainServices.Contracts.Common;
using DomainModel.Entitites;

namespace DomainServices.Contracts.ObjectManagement
{
    public class LandmarkObjectFireDepartmentContract
    {
        /// <summary>
        /// UpdateEntity does not copy Id, LandmarkObjectId, DeleteDate or OtherItems, so the entity
        /// keeps its own values for these.
        /// </summary>
        public Guid? Id { get; set; }
        public string? AreaWatchArea { get; set; }
        public string? AreaFloors { get; set; }
        public string? ExitProfessionalFireDepartment { get; set; }
        public string? ExitVolunteerFireDepartment { get; set; }
        public string? ArrivalPlatoon1 { get; set; }
        public string? ArrivalPlatoon2 { get; set; }
        public string? ArrivalRescue { get; set; }
        /// <summary>
        /// Both flags of a section may be true together. Nothing here checks them against each
        /// other or clears the section's texts; they are copied exactly as given.
        /// </summary>
        public bool FacpNotAvailable { get; set; }
        public bool FacpSeeObjectPlan { get; set; }
        public string? FacpNumber { get; set; }
        public string? FacpFap { get; set; }
        public string? FacpFdios { get; set; }
        public string? FacpNotes { get; set; }
        public bool FdkdNotAvailable { get; set; }
        public bool FdkdSeeObjectPlan { get; set; }
        public string? FdkdNotes { get; set; }
        public bool ReleaseElementNotAvailable { get; set; }
        public bool ReleaseElementSeeObjectPlan { get; set; }
        public string? ReleaseElementNotes { get; set; }
        public bool WetRiserNotAvailable { get; set; }
        public bool WetRiserSeeObjectPlan { get; set; }
        public string? WetRiserWallHydrantTypeF { get; set; }
        public bool DryRiserNotAvailable { get; set; }
        public bool DryRiserSeeObjectPlan { get; set; }
        public string? DryRiserWithdrawal { get; set; }
        public string? DryRiserFeed { get; set; }
        public bool SprinklerNotAvailable { get; set; }
        public bool SprinklerSeeObjectPlan { get; set; }
        public string? SprinklerSpz { get; set; }
        public bool WaterWithdrawalNotAvailable { get; set; }
        public bool WaterWithdrawalSeeObjectPlan { get; set; }
        public string? WaterWithdrawalPublicFireWaterSupply { get; set; }
        public string? WaterWithdrawalExtinguishingWaterCistern { get; set; }
        public bool ShevsNotAvailable { get; set; }
        public bool ShevsSeeObjectPlan { get; set; }
        public string? ShevsNotes { get; set; }
        /// <summary>
        /// The Other section has only this flag here; its content is held in OtherItems.
        /// </summary>
        public bool OtherNotAvailable { get; set; }
        public Guid LandmarkObjectId { get; set; }
        public DateTime? DeleteDate { get; set; }
        /// <summary>
        /// No initializer, so a new contract has OtherItems null until a caller or deserializer
        /// sets it.
        /// </summary>
        public List<LandmarkObjectFireDepartmentOtherItemContract> OtherItems { get; set; }

        /// <summary>
        /// Overwrites every copied field, including with null. For example, a null FacpNotes in the
        /// contract clears the entity's FacpNotes rather than keeping it. The entity is changed in
        /// place and returned, so a caller can assign or chain the result.
        /// </summary>
        public LandmarkObjectFireDepartment UpdateEntity(LandmarkObjectFireDepartment entity)
        {
            // Area, exit and arrival texts come first, then each section in the same order as the
            // properties.
            entity.AreaWatchArea = AreaWatchArea;
            entity.AreaFloors = AreaFloors;
            entity.ExitProfessionalFireDepartment = ExitProfessionalFireDepartment;
            entity.ExitVolunteerFireDepartment = ExitVolunteerFireDepartment;
            entity.ArrivalPlatoon1 = ArrivalPlatoon1;
            entity.ArrivalPlatoon2 = ArrivalPlatoon2;
            entity.ArrivalRescue = ArrivalRescue;

            entity.FacpNotAvailable = FacpNotAvailable;
            entity.FacpSeeObjectPlan = FacpSeeObjectPlan;
            entity.FacpNumber = FacpNumber;
            entity.FacpFap = FacpFap;
            entity.FacpFdios = FacpFdios;
            entity.FacpNotes = FacpNotes;

            entity.FdkdNotAvailable = FdkdNotAvailable;
            entity.FdkdSeeObjectPlan = FdkdSeeObjectPlan;
            entity.FdkdNotes = FdkdNotes;

            entity.ReleaseElementNotAvailable = ReleaseElementNotAvailable;
            entity.ReleaseElementSeeObjectPlan = ReleaseElementSeeObjectPlan;
            entity.ReleaseElementNotes = ReleaseElementNotes;

            entity.WetRiserNotAvailable = WetRiserNotAvailable;
            entity.WetRiserSeeObjectPlan = WetRiserSeeObjectPlan;
            entity.WetRiserWallHydrantTypeF = WetRiserWallHydrantTypeF;

            entity.DryRiserNotAvailable = DryRiserNotAvailable;
            entity.DryRiserSeeObjectPlan = DryRiserSeeObjectPlan;
            entity.DryRiserWithdrawal = DryRiserWithdrawal;
            entity.DryRiserFeed = DryRiserFeed;

            entity.SprinklerNotAvailable = SprinklerNotAvailable;
            entity.SprinklerSeeObjectPlan = SprinklerSeeObjectPlan;
            entity.SprinklerSpz = SprinklerSpz;

            entity.WaterWithdrawalNotAvailable = WaterWithdrawalNotAvailable;
            entity.WaterWithdrawalSeeObjectPlan = WaterWithdrawalSeeObjectPlan;
            entity.WaterWithdrawalPublicFireWaterSupply = WaterWithdrawalPublicFireWaterSupply;
            entity.WaterWithdrawalExtinguishingWaterCistern = WaterWithdrawalExtinguishingWaterCistern;

            entity.ShevsNotAvailable = ShevsNotAvailable;
            entity.ShevsSeeObjectPlan = ShevsSeeObjectPlan;
            entity.ShevsNotes = ShevsNotes;

            entity.OtherNotAvailable = OtherNotAvailable;

            // Returns the argument itself, not a copy.
            return entity;
        }
    }
}
