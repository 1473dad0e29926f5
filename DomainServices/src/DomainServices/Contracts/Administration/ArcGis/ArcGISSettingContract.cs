/*
 * Pairs an optional setting identifier and the entity type it is assigned to with ArcGIS
 * credentials.
 */
using DomainModel.Enums;

namespace DomainServices.Contracts.Administration.ArcGis;

public class ArcGISSettingContract
{
    public Guid? Id { get; set; }
    public SettingAssignedToEntityTypeEnum SettingType { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
}
