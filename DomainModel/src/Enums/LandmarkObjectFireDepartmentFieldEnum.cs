/*
 * Fields of a landmark object's fire department data, numbered 1 to 37, each tagged with a
 * TranslationKey made of the type name and the member name. Members are grouped by prefix, and
 * most groups open with a NotAvailable member followed by a SeeObjectPlan member before their
 * specific fields. Values are explicit, so reordering members in the source does not change their
 * numbers.
 */
using Common.Attributes;

namespace DomainModel.Enums
{
    public enum LandmarkObjectFireDepartmentFieldEnum
    {
        /// <summary>
        /// Values 1 to 7 have no NotAvailable or SeeObjectPlan member: two Area fields, two Exit
        /// fields and three Arrival fields.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_AreaWatchArea")]
        AreaWatchArea = 1,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_AreaFloors")]
        AreaFloors = 2,

        /// <summary>
        /// The two Exit members differ only by professional versus volunteer fire department.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_ExitProfessionalFireDepartment")]
        ExitProfessionalFireDepartment = 3,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_ExitVolunteerFireDepartment")]
        ExitVolunteerFireDepartment = 4,

        /// <summary>
        /// Arrival values 5 to 7 cover two numbered platoons and then ArrivalRescue.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_ArrivalPlatoon1")]
        ArrivalPlatoon1 = 5,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_ArrivalPlatoon2")]
        ArrivalPlatoon2 = 6,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_ArrivalRescue")]
        ArrivalRescue = 7,

        /// <summary>
        /// Facp group, 8 to 13: the usual NotAvailable and SeeObjectPlan pair, then FacpNumber,
        /// FacpFap, FacpFdios and FacpNotes.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_FacpNotAvailable")]
        FacpNotAvailable = 8,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_FacpSeeObjectPlan")]
        FacpSeeObjectPlan = 9,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_FacpNumber")]
        FacpNumber = 10,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_FacpFap")]
        FacpFap = 11,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_FacpFdios")]
        FacpFdios = 12,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_FacpNotes")]
        FacpNotes = 13,

        /// <summary>
        /// Fdkd group, 14 to 16, has only the NotAvailable and SeeObjectPlan pair plus notes.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_FdkdNotAvailable")]
        FdkdNotAvailable = 14,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_FdkdSeeObjectPlan")]
        FdkdSeeObjectPlan = 15,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_FdkdNotes")]
        FdkdNotes = 16,

        /// <summary>
        /// ReleaseElement group, 17 to 19, follows the same three-member shape as Fdkd.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_ReleaseElementNotAvailable")]
        ReleaseElementNotAvailable = 17,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_ReleaseElementSeeObjectPlan")]
        ReleaseElementSeeObjectPlan = 18,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_ReleaseElementNotes")]
        ReleaseElementNotes = 19,

        /// <summary>
        /// WetRiser group, 20 to 22, ends with WetRiserWallHydrantTypeF instead of a notes field.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_WetRiserNotAvailable")]
        WetRiserNotAvailable = 20,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_WetRiserSeeObjectPlan")]
        WetRiserSeeObjectPlan = 21,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_WetRiserWallHydrantTypeF")]
        WetRiserWallHydrantTypeF = 22,

        /// <summary>
        /// DryRiser group, 23 to 26, has two specific fields, DryRiserWithdrawal and DryRiserFeed,
        /// and no notes member.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_DryRiserNotAvailable")]
        DryRiserNotAvailable = 23,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_DryRiserSeeObjectPlan")]
        DryRiserSeeObjectPlan = 24,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_DryRiserWithdrawal")]
        DryRiserWithdrawal = 25,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_DryRiserFeed")]
        DryRiserFeed = 26,

        /// <summary>
        /// Sprinkler group, 27 to 29, ends with SprinklerSpz and has no notes member.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_SprinklerNotAvailable")]
        SprinklerNotAvailable = 27,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_SprinklerSeeObjectPlan")]
        SprinklerSeeObjectPlan = 28,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_SprinklerSpz")]
        SprinklerSpz = 29,

        /// <summary>
        /// WaterWithdrawal group, 30 to 33, adds two further fields after the pair: public fire
        /// water supply and extinguishing water cistern.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_WaterWithdrawalNotAvailable")]
        WaterWithdrawalNotAvailable = 30,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_WaterWithdrawalSeeObjectPlan")]
        WaterWithdrawalSeeObjectPlan = 31,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_WaterWithdrawalPublicFireWaterSupply")]
        WaterWithdrawalPublicFireWaterSupply = 32,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_WaterWithdrawalExtinguishingWaterCistern")]
        WaterWithdrawalExtinguishingWaterCistern = 33,

        /// <summary>
        /// Shevs group, 34 to 36, mirrors Fdkd: the pair plus notes.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_ShevsNotAvailable")]
        ShevsNotAvailable = 34,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_ShevsSeeObjectPlan")]
        ShevsSeeObjectPlan = 35,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_ShevsNotes")]
        ShevsNotes = 36,

        /// <summary>
        /// OtherNotAvailable, at 37, is the only Other member and the highest value; the next free
        /// value is 38.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFireDepartmentFieldEnum_OtherNotAvailable")]
        OtherNotAvailable = 37
    }
}
