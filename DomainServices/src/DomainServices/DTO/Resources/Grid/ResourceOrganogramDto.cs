/*
 * Organogram area entry for resource lists, with id, abbreviation, name and an optional area type.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Dto.Resources.Grid
{
    public class ResourceOrganogramDto
    {
        public Guid Id { get; set; }
        public string Abbreviation { get; set; }
        public string Name { get; set; }
        public OrganogramAreaTypeEnum? Type { get; set; }
    }
}
