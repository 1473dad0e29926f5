/*
 * Small reference to an organogram area with its id, abbreviation, name and optional type.
 */
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Dto.Mission.Resources
{
    public class OrganogramAreaResourceDto
    {
        public Guid Id { get; set; }

        public string Abbreviation { get; set; }

        public string Name { get; set; }

        public OrganogramAreaTypeEnum? Type { get; set; }

        public OrganogramAreaResourceDto()
        { }
    }
}
