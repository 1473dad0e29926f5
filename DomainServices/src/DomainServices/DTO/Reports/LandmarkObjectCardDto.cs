/*
 * Holds the data shown on one landmark object card. Nearly every value is a preformatted string,
 * including floors and the riser, sprinkler, water withdrawal and smoke-related entries; Persons
 * is the only number. Hazards use LandmarkObjectCardHazard, and special equipment is a list of
 * LandmarkObjectCardSpecialEquipment. None of the lists has an initializer, so each is null until
 * set.
 */
using Dto.Reports;
using System.Collections.Generic;

namespace DomainServices.Dto.Reports;

public class LandmarkObjectCardDto
{
    /// <summary>
    /// ObjectId is a string rather than a Guid, so it holds the value exactly as it will be
    /// printed.
    /// </summary>
    public string ObjectId { get; set; }
    public string Name { get; set; }
    public string ObjectType { get; set; }
    public string ObjectStatus { get; set; }
    public string ObjectFieldNumber { get; set; }
    public string Address { get; set; }
    public string ZipCodeCity { get; set; }
    public string GuardArea { get; set; }
    public string Floors { get; set; }
    public string ExitVolunteerFireDepartment { get; set; }
    public string ExitProfessionalFireDepartment { get; set; }
    public string ArrivalPlatoon1 { get; set; }
    public string ArrivalPlatoon2 { get; set; }
    public string ArrivalRescue { get; set; }
    public string FacpValue { get; set; }
    public string FdkdValue { get; set; }
    public string Release { get; set; }
    /// <summary>
    /// The only numeric value on the card.
    /// </summary>
    public int Persons { get; set; }

    public string WetRiser { get; set; }
    public string DryRiser { get; set; }
    public string DryRiserSeeObjectPlan { get; set; }
    public string DryRiserWithdrawal { get; set; }
    public string DryRiserFeed { get; set; }
    public string Sprinkler { get; set; }
    public string SprinklerSeeObjectPlan { get; set; }
    public string SprinklerSpz { get; set; }
    public string WaterWithdrawal { get; set; }
    public string WaterWithdrawalSeeObjectPlan { get; set; }
    public string WaterWithdrawalWaterSupply { get; set; }
    public string WaterWithdrawalCistern { get; set; }
    public string ShevsNotAvailable { get; set; }
    public string ShevsSeeObjectPlan { get; set; }
    public string ShevsNotes { get; set; }

    /// <summary>
    /// FireOther and CustomHazards are lists, so they can hold any number of entries. Gas, Oil,
    /// Electricity, DistrictHeating, AuxilaryPower and FreshWater are single references, so each
    /// appears at most once per card and may be null.
    /// </summary>
    public List<LandmarkObjectCardHazard> FireOther { get; set; }
    public LandmarkObjectCardHazard Gas { get; set; }
    public string OtherNotes { get; set; }
    public LandmarkObjectCardHazard Oil { get; set; }
    public LandmarkObjectCardHazard Electricity { get; set; }
    public LandmarkObjectCardHazard DistrictHeating { get; set; }
    public LandmarkObjectCardHazard AuxilaryPower { get; set; }
    public LandmarkObjectCardHazard FreshWater { get; set; }
    public List<LandmarkObjectCardHazard> CustomHazards { get; set; }

    public string Contacts { get; set; }
    /// <summary>
    /// Set independently of the hazard properties; nothing in this class links the flag to their
    /// contents.
    /// </summary>
    public bool SpecialHazardsVisible { get; set; }

    public List<LandmarkObjectCardSpecialEquipment> Equipment { get; set; }
}
