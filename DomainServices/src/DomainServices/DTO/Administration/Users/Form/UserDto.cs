/*
 * Editable user record for the form, covering identity, contact and device identifiers, user type,
 * account flags and an ArcGIS user name.
 */
using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Dto.Administration.Users.Form;

public class UserDto
{
    /// <summary>
    /// Nullable here, while the grid UserDto always carries an id.
    /// </summary>
    public Guid? Id { get; set; }
    public string? Initials { get; set; }
    public string? Name { get; set; }
    public string? Number { get; set; }
    public string? Rank { get; set; }
    public string? BarcodeId { get; set; }
    public string? TransponderId { get; set; }
    public string? Phone { get; set; }
    public TypeOfUserEnum TypeOfUserEnum { get; set; }
    public bool AccountDeactivated { get; set; }
    public bool CannotChangePassword { get; set; }
    public bool LoginBypassActiveDirectory { get; set; }

    public string? ArcGISUserName { get; set; }
}
