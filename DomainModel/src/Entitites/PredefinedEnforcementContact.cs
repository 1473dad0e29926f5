/*
 * Stores a reusable contact with name, phone, role name and external contact text. Only Type is
 * marked required.
 */
using System.ComponentModel.DataAnnotations;
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;

namespace DomainModel.Entitites;

public class PredefinedEnforcementContact : SitedEntity
{
    public string Name { get; set; }

    public string Phone { get; set; }

    public string RoleName { get; set; }

    public string ExternalContact { get; set; }

    [Required]
    public EnforcementContactTypeEnum Type { get; set; }
}
