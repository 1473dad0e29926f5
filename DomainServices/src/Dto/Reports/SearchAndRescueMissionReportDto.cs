/*
 * Plain report DTOs with settable properties and no behaviour; BaseReportDto is meant for
 * subclassing, and the other three classes are standalone holders of leader contact details,
 * object hazards and supplied special equipment.
 */
namespace Dto.Reports;

public class BaseReportDto
{
    /// <summary>
    /// Virtual so a derived report DTO can override how its training type is stored or returned.
    /// </summary>
    public virtual string TrainingType { get; set; }
}

public class CommunicationPlanReportLeaderDto
{
    public string LeaderNameValue { get; set; }
    public string Phone { get; set; }
    public string CallSign { get; set; }
    public string RadioGroups { get; set; }
}

public class LandmarkObjectCardHazard
{
    public string Label { get; set; }
    public string IsHazardType { get; set; }
    public string IsSeeObjectPlan { get; set; }
    public string Note { get; set; }
}
public class LandmarkObjectCardSpecialEquipment
{
    public string Name { get; set; }
    public decimal CountSupplied { get; set; }
    public string UnitOfMeasure { get; set; }
    public string AdditionalInfo { get; set; }
    public DateTime DateOfLastChange { get; set; }
}
