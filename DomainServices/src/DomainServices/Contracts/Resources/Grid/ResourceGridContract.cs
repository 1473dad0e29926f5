/*
 * Flattens a ResourceGridDto into the display strings for one grid row. These are the radio text,
 * a personnel summary, icon classes from EnumHelper for the FMS and working status, a formatted
 * time, and a favourite star class.
 */
using Common;
using Common.Enums.EntityEnums;
using DomainServices.Dto.Resources.Grid;

namespace DomainServices.Contracts.Resources.Grid;
public class ResourceGridContract
{
    public Guid Id { get; set; }
    public string MissionStatusIcon { get; set; }
    public string Name { get; set; }
    public string Radio { get; set; }
    public string Personel { get; set; }
    public string OrganogramAreaName { get; set; }
    public Guid? AreaId { get; set; }
    public string Date { get; set; }
    public string FMS { get; set; }
    public string FavouriteIcon { get; set; }

    public ResourceGridContract() { }

    public ResourceGridContract(ResourceGridDto dto)
    {
        Id = dto.Id;
        Name = dto.Name;
        // A missing call or channel still keeps the parentheses and space, so a null call with
        // channel "3" gives "( 3)".
        Radio = $"({dto.RadioCall} {dto.RadioChannel})";
        // Order is group leaders/staff/resource leaders/total, so counts of 2 group leaders, 5
        // staff and 1 resource leader give "2/5/1/8".
        Personel = $"{dto.ActualGroupLeaderCount}/{dto.ActualStaffCount}/{dto.ActualResourceLeaderCount}/{dto.ActualGroupLeaderCount + dto.ActualStaffCount + dto.ActualResourceLeaderCount}";
        // FMSEnum is nullable, and with no value the cell is an empty string rather than a call to
        // EnumHelper.
        FMS = dto.FMSEnum != null ? EnumHelper.GetClassImage(dto.FMSEnum) : string.Empty;
        // The status icon is taken from the working status, not from the mission status that
        // decides the grid bucket.
        MissionStatusIcon = EnumHelper.GetClassImage(dto.ResourceWorkingStatus);
        // "HH" is the 24-hour clock, so 14:05 shows as "14:05" and 02:05 as "02:05".
        Date = dto.Date.ToString("HH:mm dd-MMM");
        OrganogramAreaName = dto.OrganogramAreaName;
        AreaId = dto.AreaId;
        // Only favourites get the star icon class, and the rest get an empty string.
        FavouriteIcon = dto.IsFavourite ? "icon-Star" : string.Empty;
    }
}
