/*
 * Grid row for one person, copied from the Personnel entity in the constructor. ServiceTypeName
 * holds the enum's translation key from EnumHelper rather than translated text, and the raw
 * ServiceType is kept beside it. ResourceTypeDescription and SymbolImage come from the related
 * resource type and symbol. They are null when those are null.
 */
using Common;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using System;

namespace DomainServices.Contracts.Administration.Resources.Personnel
{
    public class PersonnelGridContract
    {
        public Guid Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string ServiceTypeName { get; set; }

        public string ResourceTypeDescription { get; set; }

        public bool HasScba { get; set; }

        public byte[] SymbolImage { get; set; }

        public Guid? SymbolId { get; set; }

        public ResourceServicesEnum ServiceType { get; set; }

        public Guid ResourceTypeId { get; set; }

        public PersonnelGridContract(DomainModel.Entitites.Personnel personnel)
        {
            this.Id = personnel.Id;
            this.FirstName = personnel.FirstName;
            this.LastName = personnel.LastName;
            this.ServiceTypeName = EnumHelper.GetTranslationKey(personnel.ServiceType);
            this.ResourceTypeDescription = personnel.ResourceType?.Description;
            this.HasScba = personnel.HasScba;
            this.SymbolImage = personnel.Symbol?.Image;
            this.SymbolId = personnel.SymbolId;
            this.ServiceType = personnel.ServiceType;
            this.ResourceTypeId = personnel.ResourceTypeId;
        }
    }
}
