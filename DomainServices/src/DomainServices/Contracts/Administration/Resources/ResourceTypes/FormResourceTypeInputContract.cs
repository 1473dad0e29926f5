/*
 * Form and CSV-import input for a resource type that converts both ways with the ResourceType
 * entity and supplies the values for uniqueness checks. FillFromEntity copies entity fields in,
 * and the entity constructor simply delegates to it. GetEntity writes the fields back onto a given
 * entity or a new one. GetEntity does not write Id, SelectedRoleIds, SymbolName, the update flags
 * or the CSV row number, so those stay contract-only.
 */
using Common.Attributes.Validation;
using Common.Enums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.CsvImport;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.Resources.ResourceTypes
{
    public class FormResourceTypeInputContract : IFormInputContract, IConvertableToEntity<ResourceType>, IFillableFromEntity<ResourceType>, ICsvImportContractWithRowNumber
    {
        public Guid? Id { get; set; }
        [TranslatedRequired]
        public string? Type { get; set; }
        public string? Description { get; set; }
        public DateTime? DeleteDate { get; set; }
        public int RequiredResourceLeaderCount { get; set; }
        public int RequiredGroupLeaderCount { get; set; }
        public int RequiredStaffCount { get; set; }
        [TranslatedRequired]
        public ResourceServicesEnum ServiceType { get; set; }
        public Guid? SymbolId { get; set; }
        public string SymbolName { get; set; } = string.Empty;
        public string? ExternalId { get; set; }
        public List<Guid> SelectedRoleIds { get; set; }
        public bool UpdateConnectedEntities { get; set; }
        public bool UpdateConnectedEntitiesCrowSize { get; set; }

        /// <summary>
        ///     Index reda uvezene stavke u orginalnom fajlu za koji je odgovoran korisnik.
        ///     Rezultat mapiranja metode koja cita vezane csv fajlove (ReadFileContent()).
        ///     Svojstvo je namenjeno za poruke korisniku na klijentu, 
        ///     čime se korisnik može vratiti u fajl na ukazanu liniju radi ispravljanja.
        /// </summary>
        public int? CsvImportFileRowNumber { get; set; }

        public FormResourceTypeInputContract() { }

        public FormResourceTypeInputContract(ResourceType resourceType)
        {
            FillFromEntity(resourceType);
        }

        /// <summary>
        /// A new item with no Id uses Guid.Empty. The key values are Type and the enum's ToString,
        /// which is the member name, or the number for an undefined value. For example, Type
        /// "Ladder" gives a list of "Ladder" and that name.
        /// </summary>
        public UniqueValueContract GetUniqueValueContract()
        {
            return new UniqueValueContract(Id ?? Guid.Empty, ExternalId, new List<string>() { Type, ServiceType.ToString() });
        }

        /// <summary>
        /// Without an argument a fresh entity is created; otherwise the passed entity is updated in
        /// place and returned. Id is never copied, so the entity keeps its own id.
        /// </summary>
        public ResourceType GetEntity(ResourceType entity = null)
        {
            entity ??= new ResourceType();

            entity.Type = Type;
            entity.DeleteDate = DeleteDate;
            entity.Description = Description;
            entity.ServiceType = ServiceType;
            entity.RequiredGroupLeaderCount = RequiredGroupLeaderCount;
            entity.RequiredStaffCount = RequiredStaffCount;
            entity.RequiredResourceLeaderCount = RequiredResourceLeaderCount;
            entity.SymbolId = SymbolId;
            entity.ExternalId = ExternalId;

            return entity;
        }

        public void FillFromEntity(ResourceType entity)
        {
            Id = entity.Id;
            Type = entity.Type;
            DeleteDate = entity.DeleteDate;
            Description = entity.Description;
            ServiceType = entity.ServiceType;
            RequiredGroupLeaderCount = entity.RequiredGroupLeaderCount;
            RequiredStaffCount = entity.RequiredStaffCount;
            RequiredResourceLeaderCount = entity.RequiredResourceLeaderCount;
            SymbolId = entity.SymbolId;
            ExternalId = entity.ExternalId;
            // Null when the entity's RoleResourceTypes collection is null; otherwise one role id
            // per join row.
            SelectedRoleIds = entity.RoleResourceTypes?.Select(x => x.RoleId).ToList();
        }
    }
}
