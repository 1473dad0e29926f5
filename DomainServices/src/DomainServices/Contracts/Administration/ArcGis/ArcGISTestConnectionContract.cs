/*
 * Bundles ArcGIS URLs and credentials with an optional setting type and entity id, and carries a
 * separate PasswordChanged flag beside Password.
 */
using DomainModel.Enums;

namespace DomainServices.Contracts.Administration.ArcGis;

public class ArcGISTestConnectionContract
{
    public SettingAssignedToEntityTypeEnum? ArcGISSettingType { get; set; }
    public Guid? SettingEntityId { get; set; }
    public string UserName { get; set; }
    public string TokenServiceUrl { get; set; }
    public string ServerUrl { get; set; }
    public string Password { get; set; }
    public bool PasswordChanged { get; set; }
}
