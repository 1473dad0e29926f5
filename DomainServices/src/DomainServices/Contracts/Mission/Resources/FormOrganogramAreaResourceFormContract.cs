/*
 * Form option for an organogram area, built from its DTO.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Mission.Resources;
using System;

namespace DomainServices.Contracts.Mission.Resources
{
    public class FormOrganogramAreaResourceFormContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool IsSector { get; set; }
        
        /// <summary>
        /// Copies id and name from the DTO, which must be non-null, and sets IsSector only when its
        /// type is Sector.
        /// </summary>
        public FormOrganogramAreaResourceFormContract(OrganogramAreaResourceDto resourceOrganogramDto)
        {
            Id = resourceOrganogramDto.Id;
            Name = resourceOrganogramDto.Name;
            IsSector = resourceOrganogramDto.Type == OrganogramAreaTypeEnum.Sector;
        }
    }
}
