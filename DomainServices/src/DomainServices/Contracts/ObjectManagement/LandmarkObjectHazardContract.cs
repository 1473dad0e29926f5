/*
 * Carries the hazard details of one landmark object. It has a not-present flag and a hazard symbol
 * flag, then for each supply kind a presence flag, a SeeObjectPlan flag and notes, plus a list of
 * inner items. UpdateEntity copies the flags and notes onto an existing entity in place and
 * returns it.
 */
using DomainServices.Contracts.Common;
using DomainModel.Entitites;

namespace DomainServices.Contracts.ObjectManagement
{
    public class LandmarkObjectHazardContract
    {
        /// <summary>
        /// UpdateEntity does not copy Id, LandmarkObjectId, DeleteDate or InnerItems, so the entity
        /// keeps its own values for these.
        /// </summary>
        public Guid? Id { get; set; }
        public bool SpecialHazardsNotPresent { get; set; }
        public bool SpecialHazardsGeneralHazardSymbol { get; set; }
        public bool Gas { get; set; }
        public bool GasSeeObjectPlan { get; set; }
        public string? GasNotes { get; set; }
        public bool Oil { get; set; }
        public bool OilSeeObjectPlan { get; set; }
        public string? OilNotes { get; set; }
        public bool Electricity { get; set; }
        public bool ElectricitySeeObjectPlan { get; set; }
        public string? ElectricityNotes { get; set; }
        /// <summary>
        /// Presence flags and their companions are named differently. DistrictHeating pairs with
        /// HeatingSeeObjectPlan and HeatingNotes, AuxiliaryPowerPvPlant with the AuxiliaryPower
        /// fields, and FreshWater with the Water fields.
        /// </summary>
        public bool DistrictHeating { get; set; }
        public bool HeatingSeeObjectPlan { get; set; }
        public string? HeatingNotes { get; set; }
        public bool AuxiliaryPowerPvPlant { get; set; }
        public bool AuxiliaryPowerSeeObjectPlan { get; set; }
        public string? AuxiliaryPowerNotes { get; set; }
        public bool FreshWater { get; set; }
        public bool WaterSeeObjectPlan { get; set; }
        public string? WaterNotes { get; set; }
        public Guid LandmarkObjectId { get; set; }
        public DateTime? DeleteDate { get; set; }
        /// <summary>
        /// No initializer, so InnerItems is null until it is set.
        /// </summary>
        public List<LandmarkObjectHazardInnerItemContract> InnerItems { get; set; }

        /// <summary>
        /// Copies values as given: null notes clear the entity's notes, and
        /// SpecialHazardsNotPresent is not checked against the other flags.
        /// </summary>
        public LandmarkObjectHazard UpdateEntity(LandmarkObjectHazard entity)
        {
            entity.SpecialHazardsNotPresent = SpecialHazardsNotPresent;
            entity.SpecialHazardsGeneralHazardSymbol = SpecialHazardsGeneralHazardSymbol;
            entity.Gas = Gas;
            entity.GasSeeObjectPlan = GasSeeObjectPlan;
            entity.GasNotes = GasNotes;
            entity.Oil = Oil;
            entity.OilSeeObjectPlan = OilSeeObjectPlan;
            entity.OilNotes = OilNotes;
            entity.Electricity = Electricity;
            entity.ElectricitySeeObjectPlan = ElectricitySeeObjectPlan;
            entity.ElectricityNotes = ElectricityNotes;
            entity.DistrictHeating = DistrictHeating;
            entity.HeatingSeeObjectPlan = HeatingSeeObjectPlan;
            entity.HeatingNotes = HeatingNotes;
            entity.AuxiliaryPowerPvPlant = AuxiliaryPowerPvPlant;
            entity.AuxiliaryPowerSeeObjectPlan = AuxiliaryPowerSeeObjectPlan;
            entity.AuxiliaryPowerNotes = AuxiliaryPowerNotes;
            entity.FreshWater = FreshWater;
            entity.WaterSeeObjectPlan = WaterSeeObjectPlan;
            entity.WaterNotes = WaterNotes;

            return entity;
        }
    }
}
