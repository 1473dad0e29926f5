/*
 * Form and CSV import input for an abbreviation description, converting in both directions. The
 * entity constructor fills the contract through FillFromEntity, and GetEntity writes the edited
 * values back onto a given entity or onto a new one.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.CsvImport;

namespace DomainServices.Contracts.Administration.MessageAbbreviations;

public class MessageAbbreviationFormInputContract : IFormInputContract, IConvertableToEntity<AbbreviationDescription>, IFillableFromEntity<AbbreviationDescription>, ICsvImportContractWithRowNumber
{
    public Guid? Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Abbreviation { get; set; }
    public int? CsvImportFileRowNumber { get; set; }

    public MessageAbbreviationFormInputContract()
    {

    }

    public MessageAbbreviationFormInputContract(AbbreviationDescription abbreviationDescription)
    {
        FillFromEntity(abbreviationDescription);
    }

    public AbbreviationDescription GetEntity(AbbreviationDescription entity = null)
    {
        // Without an entity a new one is created; Id is never copied, so an existing entity keeps
        // its own key.
        entity ??= new AbbreviationDescription();

        entity.Name = Name;
        entity.Abbreviation = Abbreviation;
        entity.Description = Description;

        return entity;
    }

    public void FillFromEntity(AbbreviationDescription entity)
    {
        Id = entity.Id;
        Name = entity.Name;
        Abbreviation = entity.Abbreviation;
        Description = entity.Description;
    }

    public UniqueValueContract GetUniqueValueContract()
    {
        // Uniqueness is checked on Name alone; a missing Id is replaced with default(Guid).
        return new UniqueValueContract(Id ?? default, [Name]);
    }
}
